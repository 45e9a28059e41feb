using System;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using DataProject.Entities;
using Npgsql;
using Xunit;

namespace DataProject.Tests
{
    /// <summary>
    /// The data part of each job, through KfzContext6Context as the program makes it. All tests
    /// share the database "kfz_test", so they stay in this one class and never run in parallel.
    /// </summary>
    public class DataJobsTests
    {
        public DataJobsTests()
        {
            // As MainWindow does at the start.
            new KfzContext6Context().Database.CreateIfNotExists();
        }

        /// <summary>
        /// Rufnummer and Aktiv are left unset on purpose; the read-back test expects null and 0 for
        /// them.
        /// </summary>
        private static Fahrzeuge NewVehicle(string name)
        {
            return new Fahrzeuge { ID = Guid.NewGuid(), Name = name, Kennzeichen = "SAD-TT-" + name, Ablaufsimkarte = new DateTime(2011, 1, 1) };
        }

        [Fact]
        public void CreateIfNotExists_CreatesTheMissingDatabaseWithItsFiveTablesOnce()
        {
            // Pooled connections to kfz_test, such as the one the constructor used, are closed
            // first, because PostgreSQL refuses to drop a database that other sessions are still
            // connected to.
            NpgsqlConnection.ClearAllPools();
            using (var server = new NpgsqlConnection("Host=localhost;Database=postgres;Username=postgres;Password=postgres;Pooling=false"))
            using (var drop = new NpgsqlCommand("DROP DATABASE IF EXISTS kfz_test", server))
            {
                server.Open();
                drop.ExecuteNonQuery();
            }

            using (var kt = new KfzContext6Context())
            {
                // True only because the drop above just removed the database.
                Assert.True(kt.Database.CreateIfNotExists());
                // ORDER BY 1 sorts the names, so the expected array must stay in alphabetical
                // order; __MigrationHistory is left out so that only the model's own tables are
                // counted.
                Assert.Equal(new[] { "Benutzer", "Fahrzeuge", "Positionen", "SmsProtokoll", "Tarifes" },
                    kt.Database.SqlQuery<string>("SELECT table_name::text FROM information_schema.tables WHERE table_schema = 'dbo' AND table_name <> '__MigrationHistory' ORDER BY 1").ToArray());
                // Loading each set runs a query over its table, which fails if a table or a column
                // the model expects is missing.
                kt.Benutzers.Load();
                kt.Fahrzeuges.Load();
                kt.Positionens.Load();
                kt.SmsProtokolls.Load();
                kt.Tarifes.Load();
                Assert.Empty(kt.Fahrzeuges.Local);
            }
            // The second call finds the database through the existence check and creates nothing.
            Assert.False(new KfzContext6Context().Database.CreateIfNotExists());
        }

        [Fact]
        public void AddedVehicle_IsSavedFoundAsTheSameInstanceAndReadBack()
        {
            var toAdd = NewVehicle("Car" + new Random().Next(1, 1000));
            using (var kt = new KfzContext6Context())
            {
                kt.Fahrzeuges.Load();
                kt.Fahrzeuges.Add(toAdd);
                kt.SaveChanges();
                // Find returns the instance the context already tracks, without querying the
                // database.
                Assert.Same(toAdd, kt.Fahrzeuges.Find(toAdd.ID));
                Assert.Contains(toAdd, kt.Fahrzeuges.Local);
            }
            using (var kt = new KfzContext6Context())
            {
                var found = kt.Fahrzeuges.Find(toAdd.ID);
                // The new context must read the row from the database; the unset Rufnummer comes
                // back null and Aktiv as its default 0.
                Assert.Equal(new object[] { toAdd.Name, toAdd.Kennzeichen, toAdd.Ablaufsimkarte, null, 0 },
                    new object[] { found.Name, found.Kennzeichen, found.Ablaufsimkarte, found.Rufnummer, found.Aktiv });
            }
            using (var kt = new KfzContext6Context())
            {
                // Load reads the whole table, so the new row is also checked on that path and not
                // only through Find by key.
                kt.Fahrzeuges.Load();
                Assert.Equal(toAdd.Kennzeichen, kt.Fahrzeuges.Local.Single(f => f.ID == toAdd.ID).Kennzeichen);
            }
        }

        [Fact]
        public void GridEditsAndDeletions_AreWrittenByTheNextSaveChanges()
        {
            Fahrzeuge edited = NewVehicle("Edited"), removed = NewVehicle("Removed");
            using (var kt = new KfzContext6Context())
            {
                kt.Fahrzeuges.Add(edited);
                kt.Fahrzeuges.Add(removed);
                kt.SaveChanges();
            }
            using (var kt = new KfzContext6Context())
            {
                kt.Fahrzeuges.Load();
                kt.Fahrzeuges.Local.Single(f => f.ID == edited.ID).Rufnummer = "0171 555";
                // Removing an entity from Local marks it Deleted, just as setting Rufnummer marks
                // the other one Modified, so one SaveChanges writes both.
                kt.Fahrzeuges.Local.Remove(kt.Fahrzeuges.Local.Single(f => f.ID == removed.ID));
                kt.SaveChanges();
            }
            using (var kt = new KfzContext6Context())
            {
                Assert.Equal("0171 555", kt.Fahrzeuges.Find(edited.ID).Rufnummer);
                Assert.Null(kt.Fahrzeuges.Find(removed.ID));
            }
        }

        [Fact]
        public void RowsOfAllFiveSetsReadBack_AndPositionsFollowFahrzeugeIdOnly()
        {
            var vehicle = NewVehicle("Tracked");
            var benutzer = new Benutzer { ID = Guid.NewGuid(), Name = "anna", Passwort = "geheim", Gesperrt = 1, Berechtigungen = "admin" };
            var tarif = new Tarife { ID = Guid.NewGuid(), Anbieter = "Netz", Tarif = "Basis", Kundennummer = "K-1" };
            // The 890 milliseconds check that the timestamp column keeps fractions of a second.
            var sms = new SmsProtokoll { ID = Guid.NewGuid(), Datum = new DateTime(2012, 3, 4, 5, 6, 7, 890), AngefordertVon = benutzer.ID, Smstext = "Position?", Richtung = 2 };
            // With n = 1 and 2, each linked position has Position 1.5 or 2.5, a date of 1 or 2
            // January, and Geschwindigkeit above the Int32 range. Its FahrzeugID is a random Guid,
            // and only Fahrzeuge_ID points to the vehicle.
            var linked = new[] { 1, 2 }.Select(n => new Positionen { ID = Guid.NewGuid(), FahrzeugID = Guid.NewGuid(), Fahrzeuge_ID = vehicle.ID, Position = n + 0.5f, Datum = new DateTime(2012, 1, n), Geschwindigkeit = 5000000000L + n }).ToList();
            // Here FahrzeugID holds the vehicle's key but Fahrzeuge_ID is not set, so this
            // position must not be counted as the vehicle's.
            var unlinked = new Positionen { ID = Guid.NewGuid(), FahrzeugID = vehicle.ID, Datum = new DateTime(2012, 1, 3) };
            using (var kt = new KfzContext6Context())
            {
                kt.Fahrzeuges.Add(vehicle);
                kt.Benutzers.Add(benutzer);
                kt.Tarifes.Add(tarif);
                kt.SmsProtokolls.Add(sms);
                linked.ForEach(p => kt.Positionens.Add(p));
                kt.Positionens.Add(unlinked);
                kt.SaveChanges();
            }
            using (var kt = new KfzContext6Context())
            {
                var b = kt.Benutzers.Find(benutzer.ID);
                Assert.Equal(new object[] { "anna", "geheim", 1, "admin" }, new object[] { b.Name, b.Passwort, b.Gesperrt, b.Berechtigungen });
                var t = kt.Tarifes.Find(tarif.ID);
                Assert.Equal(new[] { "Netz", "Basis", null, "K-1" }, new[] { t.Anbieter, t.Tarif, t.Passwort, t.Kundennummer });
                var s = kt.SmsProtokolls.Find(sms.ID);
                Assert.Equal(new object[] { sms.Datum, benutzer.ID, "Position?", 2 }, new object[] { s.Datum, s.AngefordertVon, s.Smstext, s.Richtung });

                // Sorting by Datum puts linked[0] first and linked[1] second, which the index 1
                // below relies on.
                var positions = kt.Fahrzeuges.Find(vehicle.ID).Positionens.OrderBy(p => p.Datum).ToList();
                Assert.Equal(linked.Select(p => p.ID), positions.Select(p => p.ID));
                // positions[1] is the row for n = 2: Position 2.5f, Geschwindigkeit 5000000002,
                // and its own random FahrzeugID.
                Assert.Equal(new object[] { 2.5f, 5000000002L, linked[1].FahrzeugID }, new object[] { positions[1].Position, positions[1].Geschwindigkeit, positions[1].FahrzeugID });
                Assert.Null(kt.Positionens.Find(unlinked.ID).Fahrzeuge);
            }
        }

        [Fact]
        public void VehicleWithoutNameOrWithTooLongKennzeichen_IsRefusedAndNothingIsWritten()
        {
            var noName = NewVehicle("x");
            noName.Name = null;
            var longPlate = NewVehicle("Long");
            longPlate.Kennzeichen = new string('K', 51);
            foreach (var vehicle in new[] { noName, longPlate })
            {
                // Each vehicle gets its own context, so the refused first vehicle is not still
                // pending when the second one is saved.
                using (var kt = new KfzContext6Context())
                {
                    kt.Fahrzeuges.Add(vehicle);
                    Assert.Throws<DbEntityValidationException>(() => kt.SaveChanges());
                }
                // A fresh context proves that validation stopped SaveChanges before any row was
                // written.
                Assert.Null(new KfzContext6Context().Fahrzeuges.Find(vehicle.ID));
            }
        }
    }
}
