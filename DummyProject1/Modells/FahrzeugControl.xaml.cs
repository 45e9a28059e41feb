/*
 * Shows vehicles through a sorted ICollectionView that wraps this control's Local collection and
 * is used as its DataContext. It also adds a vehicle with a random number on a button click. The
 * view is built once and cached, so the set must be loaded before ItemsSource is first read. New
 * vehicles go into Local, so the view shows them, and the handler then selects the new row, makes
 * it current and scrolls to it.
 */
namespace DummyProject1.Modells
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using DataProject;
    using DataProject.Entities;
    using Telerik.Windows.Controls;

    public partial class FahrzeugControl : UserControl
    {
        /// <summary>
        /// Stays null until ItemsSource is first read, then holds the one view that every read
        /// returns.
        /// </summary>
        private ICollectionView _itemsSource;
        private KfzContext6Context _kt = new KfzContext6Context();

        public FahrzeugControl()
        {
            InitializeComponent();
            // Load must run before ItemsSource is read, or the view wraps an empty Local
            // collection. Skipped in the designer, where no database should be queried.
            if (!DesignerProperties.GetIsInDesignMode(this))
                _kt.Fahrzeuges.Load();
            // Bindings in the XAML resolve against the sorted view itself.
            DataContext = ItemsSource;          
        }

        public System.ComponentModel.ICollectionView ItemsSource
        {
            get 
            {
                // The sorts are added only on the first read; later reads reuse the cached view.
                if (_itemsSource == null)
                {
                    var csv = new CollectionViewSource()
                    {
                        Source = _kt.Fahrzeuges.Local
                    };

                    var ds = new SortDescription()
                    {
                        Direction = ListSortDirection.Descending,
                        PropertyName = "Name"
                    };
                    // Sort descriptions apply in order: Name descending, then Rufnummer on ties,
                    // then Ablaufsimkarte. Names compare as strings, so "Car9" comes before
                    // "Car10".
                    csv.SortDescriptions.Add(ds);

                ds = new SortDescription()
                {
                    Direction = ListSortDirection.Descending,
                    PropertyName = "Rufnummer"
                };
                csv.SortDescriptions.Add(ds);

                ds = new SortDescription()
                {
                    Direction = ListSortDirection.Descending,
                    PropertyName = "Ablaufsimkarte"
                };
                csv.SortDescriptions.Add(ds);
                    // Only the view is kept; the CollectionViewSource is not stored.
                    _itemsSource = csv.View;
                }
                return _itemsSource;
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Random r = new Random();
            // The range is 1 to 999, as in FZControl, so names such as "Car7" can repeat.
            int i = r.Next(1, 1000);
            var toAdd = new Fahrzeuge()
            {
                ID = Guid.NewGuid(),
                Name = "Car" + i,
                Ablaufsimkarte = new DateTime(2011, 1, 1),
                Kennzeichen = "SAD-TT-" + i
            };
            _kt.Fahrzeuges.Add(toAdd);
            _kt.SaveChanges();
            // Returns the tracked toAdd instance, which is the same object the view holds.
            var added = _kt.Fahrzeuges.Find(toAdd.ID);          
            FahrzeugGrid.SelectedItem = added;
            // Setting CurrentItem as well as SelectedItem also moves the grid's current row to the
            // new vehicle.
            FahrzeugGrid.CurrentItem = added;
            FahrzeugGrid.ScrollIntoViewAsync(added, null);
        }
    }
}
