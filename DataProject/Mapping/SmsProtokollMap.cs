/*
 * Fluent configuration mapping SmsProtokoll to the SmsProtokoll table, with ID as key and one
 * same-named column per property.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using DataProject.Entities;

namespace DataProject.Mapping
{
    public class SmsProtokollMap : EntityTypeConfiguration<SmsProtokoll>
    {
        public SmsProtokollMap()
        {
            // Primary Key
            this.HasKey(t => t.ID);

            // Table & Column Mappings
            this.ToTable("SmsProtokoll");
            this.Property(t => t.ID).HasColumnName("ID");
            this.Property(t => t.Datum).HasColumnName("Datum");
            // AngefordertVon is a plain Guid column; no relationship is configured, so EF does not
            // check that the Guid matches any row.
            this.Property(t => t.AngefordertVon).HasColumnName("AngefordertVon");
            this.Property(t => t.Smstext).HasColumnName("Smstext");
            this.Property(t => t.Richtung).HasColumnName("Richtung");
        }
    }
}
