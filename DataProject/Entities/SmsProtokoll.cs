/*
 * Entity for one row of the SmsProtokoll table, mapped column by column in SmsProtokollMap, with
 * no navigation properties.
 */
using System;

namespace DataProject.Entities
{
    public class SmsProtokoll
    {
        public System.Guid ID { get; set; }
        public System.DateTime Datum { get; set; }
        public System.Guid AngefordertVon { get; set; }
        public string Smstext { get; set; }
        public int Richtung { get; set; }
    }
}
