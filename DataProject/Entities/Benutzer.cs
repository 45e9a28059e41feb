/*
 * Plain entity for one row of the Benutzer table; BenutzerMap maps each property to a same-named
 * column.
 */
using System;

namespace DataProject.Entities
{
    public class Benutzer
    {
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Passwort { get; set; }
        public int Gesperrt { get; set; }
        public string Berechtigungen { get; set; }
    }
}
