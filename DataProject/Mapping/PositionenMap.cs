/*
 * Fluent configuration for Positionen: key, table and column names, and the optional many-to-one
 * link to Fahrzeuge. The link uses Fahrzeuge_ID as foreign key, so Fahrzeuge.Positionens holds
 * exactly the rows whose Fahrzeuge_ID equals that Fahrzeuge ID.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using DataProject.Entities;

namespace DataProject.Mapping
{
    public class PositionenMap : EntityTypeConfiguration<Positionen>
    {
        public PositionenMap()
        {
            // Primary Key
            this.HasKey(t => t.ID);

            // Table & Column Mappings
            this.ToTable("Positionen");
            this.Property(t => t.ID).HasColumnName("ID");
            // FahrzeugID is an ordinary Guid column with no relationship; it is read and written
            // as is and is not kept in step with Fahrzeuge_ID.
            this.Property(t => t.FahrzeugID).HasColumnName("FahrzeugID");
            this.Property(t => t.Position).HasColumnName("Position");
            this.Property(t => t.Datum).HasColumnName("Datum");
            this.Property(t => t.Sensor1).HasColumnName("Sensor1");
            this.Property(t => t.Sensor2).HasColumnName("Sensor2");
            this.Property(t => t.Sensor3).HasColumnName("Sensor3");
            this.Property(t => t.Sensor4).HasColumnName("Sensor4");
            this.Property(t => t.Geschwindigkeit).HasColumnName("Geschwindigkeit");
            // The nullable column used by the relationship below; a row with null here has no
            // Fahrzeuge and appears in no Positionens collection.
            this.Property(t => t.Fahrzeuge_ID).HasColumnName("Fahrzeuge_ID");

            // Relationships
            this.HasOptional(t => t.Fahrzeuge)
                .WithMany(t => t.Positionens)
                .HasForeignKey(d => d.Fahrzeuge_ID);
        }
    }
}
