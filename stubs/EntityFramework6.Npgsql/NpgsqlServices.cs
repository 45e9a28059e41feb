// Small working stand-in for the Entity Framework 6 provider for PostgreSQL, which no package
// registry here serves. It hands every command to Npgsql and does only what this program asks of
// it: the manifest, database exists and create, the create script, and the query, insert, update
// and delete trees that its jobs produce (see SqlGenerator).
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text;

namespace Npgsql
{
    public class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // Fixed, so that the connection is not opened: the database may not exist yet.
            return NpgsqlProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new NpgsqlProviderManifest();
        }

        /// <summary>
        /// The providerManifest argument is not used, and any tree that SqlGenerator does not
        /// handle throws NotSupportedException, whereas the real provider turns general LINQ trees
        /// into SQL.
        /// </summary>
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            command.CommandText = new SqlGenerator(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return RunOnServer(connection, "SELECT 1 FROM pg_database WHERE datname = @name", true) != null;
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            RunOnServer(connection, "CREATE DATABASE " + SqlGenerator.Quote(connection.Database), false);
            var opened = connection.State != System.Data.ConnectionState.Open;
            if (opened)
                connection.Open();
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = DbCreateDatabaseScript(NpgsqlProviderManifest.Token, storeItemCollection);
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var script = new StringBuilder();
            var sets = storeItemCollection.GetItems<EntityContainer>().Single().BaseEntitySets;
            foreach (var schema in sets.OfType<EntitySet>().Select(s => s.Schema).Distinct())
                script.AppendLine("CREATE SCHEMA IF NOT EXISTS " + SqlGenerator.Quote(schema) + ";");
            foreach (var set in sets.OfType<EntitySet>())
            {
                var columns = set.ElementType.Properties
                    .Select(p => SqlGenerator.Quote(p.Name) + " " + p.TypeName
                        + (p.TypeName == "varchar" && p.MaxLength != null ? "(" + p.MaxLength + ")" : "")
                        + (p.Nullable ? "" : " NOT NULL"))
                    .Concat(new[] { "PRIMARY KEY (" + Columns(set.ElementType.KeyMembers) + ")" });
                script.AppendLine("CREATE TABLE " + SqlGenerator.Table(set) + " (" + string.Join(", ", columns) + ");");
            }
            foreach (var association in sets.OfType<AssociationSet>())
            {
                var constraint = association.ElementType.Constraint;
                script.AppendLine("ALTER TABLE " + SqlGenerator.Table(association.AssociationSetEnds[constraint.ToRole.Name].EntitySet)
                    + " ADD FOREIGN KEY (" + Columns(constraint.ToProperties) + ") REFERENCES "
                    + SqlGenerator.Table(association.AssociationSetEnds[constraint.FromRole.Name].EntitySet)
                    + " (" + Columns(constraint.FromProperties) + ");");
            }
            return script.ToString();
        }

        private static string Columns(System.Collections.Generic.IEnumerable<EdmMember> members)
        {
            return string.Join(", ", members.Select(m => SqlGenerator.Quote(m.Name)));
        }

        /// <summary>
        /// Runs a command against the server's own "postgres" database, unpooled, so that the
        /// program's database can be looked up or created and later dropped.
        /// </summary>
        private static object RunOnServer(DbConnection connection, string sql, bool nameAsParameter)
        {
            var builder = new NpgsqlConnectionStringBuilder(connection.ConnectionString) { Database = "postgres", Pooling = false };
            using (var server = new NpgsqlConnection(builder.ConnectionString))
            using (var command = new NpgsqlCommand(sql, server))
            {
                if (nameAsParameter)
                    command.Parameters.AddWithValue("name", connection.Database);
                server.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
