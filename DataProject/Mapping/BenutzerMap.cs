/*
 * Fluent configuration mapping Benutzer to the Benutzer table, with ID as primary key and each
 * property to a same-named column. No length or required limits are set, so those come from
 * conventions.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using DataProject.Entities;

namespace DataProject.Mapping
{
    public class BenutzerMap : EntityTypeConfiguration<Benutzer>
    {
        /// <summary>
        /// Runs when OnModelCreating registers the map; its settings apply only while the model is
        /// built.
        /// </summary>
        public BenutzerMap()
        {
            // Primary Key
            this.HasKey(t => t.ID);

            // Table & Column Mappings
            this.ToTable("Benutzer");
            this.Property(t => t.ID).HasColumnName("ID");
            this.Property(t => t.Name).HasColumnName("Name");
            this.Property(t => t.Passwort).HasColumnName("Passwort");
            this.Property(t => t.Gesperrt).HasColumnName("Gesperrt");
            this.Property(t => t.Berechtigungen).HasColumnName("Berechtigungen");
        }
    }
}
