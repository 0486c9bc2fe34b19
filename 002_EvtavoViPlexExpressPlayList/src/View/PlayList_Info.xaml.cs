/*
 * Code-behind for a playlist info window. Both constructors fill ComList with the integers 2
 * through 8 and make the global main window the owner. The second constructor also passes an edit
 * view type to the view model. Handlers let Enter move focus between fields, and they give an
 * empty name box a default name with a timestamp.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.PlayList.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.View
{  
    public partial class PlayList_Info 
    {
        public PlayList_Info()
        {
            InitializeComponent();
            ComList.Items.Add(2);
            ComList.Items.Add(3);
            ComList.Items.Add(4);
            ComList.Items.Add(5);
            ComList.Items.Add(6);
            ComList.Items.Add(7);
            ComList.Items.Add(8);
            this.Owner = GlobalVariable.MainWindow;          
        }

        /// <summary>
        /// The view type reaches the view model only if InitializeComponent has already set
        /// DataContext to a PlayList_InfoViewModel. Otherwise input is silently ignored.
        /// </summary>
        public PlayList_Info(PlaylistEditViewType input)
        {
            InitializeComponent();
            ComList.Items.Add(2);
            ComList.Items.Add(3);
            ComList.Items.Add(4);
            ComList.Items.Add(5);
            ComList.Items.Add(6);
            ComList.Items.Add(7);
            ComList.Items.Add(8);
            PlayList_InfoViewModel viewModel = DataContext as PlayList_InfoViewModel;
            if (viewModel != null)
            {
                viewModel.ViewType = input;
            }
            this.Owner = GlobalVariable.MainWindow;
        }

        private void DataGrid_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var dataGrid = (DataGrid)sender;
            // Clears the DataGrid's non-public drag-selection flag by reflection on every mouse
            // move, so holding the button while moving does not extend the selection. If the field
            // is not found, nothing happens.
            var prop = typeof(DataGrid).GetField("_isDraggingSelection", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);

            if (prop != null)
                prop.SetValue(dataGrid, false);
        }

        private void height_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // With width_KeyDown, this chains Enter from width to height to DescTextBox.
            if (e.Key == Key.Return)
            {
                DescTextBox.Focus();
            }
        }

        private void width_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                height.Focus();
            }
        }


        private void height_KeyDownT(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DescTextBox.Focus();
            }
        }

        private void width_KeyDownT(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
            }
        }

        private void FristFocus_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox t = (TextBox)sender;
            // Only an empty box gets the default, so existing text is kept.
            if (t.Text == "")
            {
                // The format appends a 14-digit local timestamp, from year to second.
                t.Text = ResourceDictionaryManager.GetResource("Playlist_Add_New")+DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            // Selecting all lets the first keystroke replace the default name.
            t.SelectAll(); 
        }
    }
}
