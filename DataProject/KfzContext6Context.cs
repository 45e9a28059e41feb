/*
 * Entity Framework DbContext that exposes one DbSet per entity and builds its model from the
 * explicit configuration classes in DataProject.Mapping. The static constructor runs once before
 * the first instance is used, so every context instance works against an existing schema rather
 * than one it creates.
 */
using System.Data.Entity;
using DataProject.Entities;
using DataProject.Mapping;

namespace DataProject
{
    public class KfzContext6Context : DbContext
    {
        static KfzContext6Context()
        {
            // Passing null disables database initialization, so EF never creates or alters the
            // database and assumes the schema already matches the mappings.
            Database.SetInitializer<KfzContext6Context>(null);
        }

        public DbSet<Benutzer> Benutzers { get; set; }
        public DbSet<Fahrzeuge> Fahrzeuges { get; set; }
        public DbSet<Positionen> Positionens { get; set; }
        public DbSet<SmsProtokoll> SmsProtokolls { get; set; }
        public DbSet<Tarife> Tarifes { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Removing IncludeMetadataConvention stops EF from using the EdmMetadata model-hash
            // table, so the context works with a database that lacks it.
            modelBuilder.Conventions.Remove<System.Data.Entity.Infrastructure.IncludeMetadataConvention>();
            // Each map sets table and column names; an entity type added without a map here would
            // be mapped by convention only.
            modelBuilder.Configurations.Add(new BenutzerMap());
            modelBuilder.Configurations.Add(new FahrzeugeMap());
            modelBuilder.Configurations.Add(new PositionenMap());
            modelBuilder.Configurations.Add(new SmsProtokollMap());
            modelBuilder.Configurations.Add(new TarifeMap());
        }
    }
}
