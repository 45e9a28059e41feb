/*
 * Fluent configuration mapping Tarife to the Tarifes table, with ID as key and each property to a
 * same-named column. No lengths or required flags are set, so every string property may be null
 * and has no length limit in the model.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using DataProject.Entities;

namespace DataProject.Mapping
{
    public class TarifeMap : EntityTypeConfiguration<Tarife>
    {
        public TarifeMap()
        {
            // Primary Key
            this.HasKey(t => t.ID);

            // Table & Column Mappings
            this.ToTable("Tarifes");
            // The table name Tarifes differs from the entity name and must match the database,
            // since the initializer is disabled and nothing creates the table.
            this.Property(t => t.ID).HasColumnName("ID");
            this.Property(t => t.Anbieter).HasColumnName("Anbieter");
            this.Property(t => t.Tarif).HasColumnName("Tarif");
            // Benutzer here is only a string column, unrelated to the Benutzer entity or table.
            this.Property(t => t.Benutzer).HasColumnName("Benutzer");
            this.Property(t => t.Passwort).HasColumnName("Passwort");
            this.Property(t => t.Handynummer).HasColumnName("Handynummer");
            this.Property(t => t.Versandart).HasColumnName("Versandart");
            this.Property(t => t.Mailempfang).HasColumnName("Mailempfang");
            this.Property(t => t.Webadresse).HasColumnName("Webadresse");
            this.Property(t => t.Kundennummer).HasColumnName("Kundennummer");
        }
    }
}
