/*
 * Entity for one row of the table named Tarifes, not Tarife, as set in TarifeMap. Its Benutzer
 * property is a plain string column with no link to the Benutzer entity.
 */
using System;

namespace DataProject.Entities
{
    public class Tarife
    {
        public System.Guid ID { get; set; }
        public string Anbieter { get; set; }
        public string Tarif { get; set; }
        public string Benutzer { get; set; }
        public string Passwort { get; set; }
        public string Handynummer { get; set; }
        public string Versandart { get; set; }
        public string Mailempfang { get; set; }
        public string Webadresse { get; set; }
        public string Kundennummer { get; set; }
    }
}
