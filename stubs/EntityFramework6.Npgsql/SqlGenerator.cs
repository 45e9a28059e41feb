// Part of the stand-in for the Entity Framework 6 provider for PostgreSQL: turns the command trees
// of this program's jobs into SQL. Queries: Project over Scan, Filter on equality and Limit; inserts,
// updates and deletes without Returning. Every value goes into the command as a parameter; any other
// tree throws NotSupportedException.
using System;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;

namespace Npgsql
{
    internal class SqlGenerator
    {
        private readonly NpgsqlCommand _command;

        public SqlGenerator(NpgsqlCommand command)
        {
            _command = command;
        }

        public static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public static string Table(EntitySetBase set)
        {
            return Quote(set.Schema) + "." + Quote(set.Table);
        }

        public string Generate(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                foreach (var parameter in query.Parameters)
                    _command.Parameters.Add(new NpgsqlParameter { ParameterName = parameter.Key });
                return Select(query.Query);
            }
            var insert = tree as DbInsertCommandTree;
            if (insert != null && insert.Returning == null)
                return "INSERT INTO " + Table(((DbScanExpression)insert.Target.Expression).Target)
                    + " (" + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Property, false))) + ")"
                    + " VALUES (" + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Value))) + ")";
            var update = tree as DbUpdateCommandTree;
            if (update != null && update.Returning == null)
                return "UPDATE " + From(update.Target) + " SET "
                    + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Property, false) + " = " + Sql(c.Value)))
                    + " WHERE " + Sql(update.Predicate);
            var delete = tree as DbDeleteCommandTree;
            if (delete != null)
                return "DELETE FROM " + From(delete.Target) + " WHERE " + Sql(delete.Predicate);
            throw new NotSupportedException(tree.GetType().Name);
        }

        /// <summary>
        /// A whole SELECT for a relational expression. Columns are listed in the tree's order,
        /// since EF reads the results by position.
        /// </summary>
        private string Select(DbExpression expression)
        {
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)expression;
                    var row = (DbNewInstanceExpression)project.Projection;
                    var names = ((RowType)row.ResultType.EdmType).Properties;
                    return "SELECT " + string.Join(", ", row.Arguments.Select((a, i) => Sql(a) + " AS " + Quote(names[i].Name)))
                        + " FROM " + From(project.Input);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)expression;
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Sql(filter.Predicate);
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)expression;
                    return Select(limit.Argument) + " LIMIT " + Sql(limit.Limit);
            }
            throw new NotSupportedException(expression.ExpressionKind.ToString());
        }

        private string From(DbExpressionBinding binding)
        {
            var scan = binding.Expression as DbScanExpression;
            return (scan != null ? Table(scan.Target) : "(" + Select(binding.Expression) + ")") + " AS " + Quote(binding.VariableName);
        }

        private string Sql(DbExpression expression, bool qualified = true)
        {
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Equals:
                    var comparison = (DbComparisonExpression)expression;
                    return "(" + Sql(comparison.Left) + " = " + Sql(comparison.Right) + ")";
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)expression;
                    return (qualified ? Sql(property.Instance) + "." : "") + Quote(property.Property.Name);
                case DbExpressionKind.VariableReference:
                    return Quote(((DbVariableReferenceExpression)expression).VariableName);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)expression).ParameterName;
                // Unlike the real provider, which writes constants into the SQL text as literals,
                // each constant here becomes a new parameter named after the current parameter
                // count. For example, a query with one EF parameter names its first constant c1.
                case DbExpressionKind.Constant:
                    // Named apart from EF's own parameters (p0, p__linq__0, EntityKeyValue1).
                    var name = "c" + _command.Parameters.Count;
                    _command.Parameters.AddWithValue(name, ((DbConstantExpression)expression).Value);
                    return "@" + name;
                case DbExpressionKind.Null:
                    return "NULL";
            }
            throw new NotSupportedException(expression.ExpressionKind.ToString());
        }
    }
}
