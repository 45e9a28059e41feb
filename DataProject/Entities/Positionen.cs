/*
 * Entity for one row of the Positionen table, optionally linked to one Fahrzeuge row.
 */
using System;

namespace DataProject.Entities
{
    public class Positionen
    {
        public System.Guid ID { get; set; }
        /// <summary>
        /// Mapped as a plain column only; the relationship uses Fahrzeuge_ID, so setting this alone
        /// neither links nor loads Fahrzeuge.
        /// </summary>
        public System.Guid FahrzeugID { get; set; }
        public float Position { get; set; }
        public System.DateTime Datum { get; set; }
        public string Sensor1 { get; set; }
        public string Sensor2 { get; set; }
        public string Sensor3 { get; set; }
        public string Sensor4 { get; set; }
        public long Geschwindigkeit { get; set; }
        /// <summary>
        /// Nullable foreign key behind the Fahrzeuge navigation; null means no linked Fahrzeuge
        /// row.
        /// </summary>
        public Nullable<System.Guid> Fahrzeuge_ID { get; set; }
        public virtual Fahrzeuge Fahrzeuge { get; set; }
    }
}
