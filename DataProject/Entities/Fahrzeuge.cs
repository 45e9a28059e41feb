/*
 * Entity for one row of the Fahrzeuge table, holding its columns plus the Positionen rows linked
 * to it through Positionen.Fahrzeuge_ID.
 */
using System;
using System.Collections.Generic;

namespace DataProject.Entities
{
    public class Fahrzeuge
    {
        public Fahrzeuge()
        {
            // Starts with an empty list so adding to a newly created instance needs no null check.
            this.Positionens = new List<Positionen>();
        }

        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Kennzeichen { get; set; }
        public string Rufnummer { get; set; }
        public int Aktiv { get; set; }
        public System.DateTime Ablaufsimkarte { get; set; }
        public string Bemerkung { get; set; }
        /// <summary>
        /// Virtual so Entity Framework can lazy-load it through a proxy; it is filled from
        /// Positionen rows whose Fahrzeuge_ID equals this ID, not FahrzeugID.
        /// </summary>
        public virtual ICollection<Positionen> Positionens { get; set; }
    }
}
