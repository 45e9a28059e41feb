/*
 * Fluent configuration for Fahrzeuge: primary key, validation limits on some string properties,
 * and table and column names. Limits set here are checked by EF validation on SaveChanges, before
 * any SQL is sent.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using DataProject.Entities;

namespace DataProject.Mapping
{
    public class FahrzeugeMap : EntityTypeConfiguration<Fahrzeuge>
    {
        public FahrzeugeMap()
        {
            // Primary Key
            this.HasKey(t => t.ID);

            // Properties
            this.Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(50);

            // Like Name above, IsRequired rejects null at validation, and HasMaxLength(50) rejects
            // a 51-character value.
            this.Property(t => t.Kennzeichen)
                .IsRequired()
                .HasMaxLength(50);

            // Bemerkung stays optional but is capped at 4000 characters; Rufnummer gets no limit
            // at all.
            this.Property(t => t.Bemerkung)
                .HasMaxLength(4000);

            // Table & Column Mappings
            this.ToTable("Fahrzeuge");
            // Column names equal property names, so a renamed property must keep these strings to
            // still match the existing table.
            this.Property(t => t.ID).HasColumnName("ID");
            this.Property(t => t.Name).HasColumnName("Name");
            this.Property(t => t.Kennzeichen).HasColumnName("Kennzeichen");
            this.Property(t => t.Rufnummer).HasColumnName("Rufnummer");
            this.Property(t => t.Aktiv).HasColumnName("Aktiv");
            this.Property(t => t.Ablaufsimkarte).HasColumnName("Ablaufsimkarte");
            this.Property(t => t.Bemerkung).HasColumnName("Bemerkung");
        }
    }
}
