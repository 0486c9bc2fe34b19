/*
 * Hosts the playlist editor in a maximized window and ties the window's lifetime to the editor
 * content. On load it shows the playlist's width and height. For most view types these are bound
 * live to the playlist model; for fold screens they are copied once from the first scene's fold
 * settings. On closing it tears down the playcore player and lets the editor cancel the close.
 * After closing it calls ExcelBLL.CloseJS and then the CloedExpansion callback.
 */
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Helper.OfficeBLL;

namespace Evtavo.ViPlex.Express.PlayList.View 
{
    public partial class PlayList_EditWindow : Window 
    {
        /// <summary>
        /// Optional callback invoked at the end of EW_Closed, after the Excel cleanup.
        /// </summary>
        public Action CloedExpansion;
        public PlayList_EditWindow() 
        {
            this.InitializeComponent();
            Evtavo.Platform.Helper.WindowHelper.RepairWindowBehavior(this);
        }

        private void EW_SizeChanged(object sender, SizeChangedEventArgs e) 
        {
        }

        private void EW_Closing(object sender, CancelEventArgs e) 
        {
            // Only a hosted PlayList_Edit_UC is checked; any other content lets the window close
            // unhindered.
            if(MainUC.Content is PlayList_Edit_UC)
            {
                PlayList_Edit_UC ed = (PlayList_Edit_UC)MainUC.Content;
                if (ed.DataContext != null) 
                {
                    PlayListEditViewModel viewModel = ed.DataContext as PlayListEditViewModel;
                    // The player is destroyed before GetRes is asked, so it is torn down even if
                    // the close is then cancelled.
                    if (viewModel.playcorePlaySolution != null) 
                    {
                        viewModel.playcorePlaySolution.DestroyPlaycorePlayer();
                    }
                }
                // A true result from GetRes cancels the close and keeps the window open.
                bool flag = ed.GetRes();
                e.Cancel = flag;
            }
           
        }

        private void EW_Loaded(object sender, RoutedEventArgs e) 
        {
            this.WindowState = WindowState.Maximized;//设置打开窗体时，最大化
            this.Left = (SystemParameters.PrimaryScreenWidth - this.ActualWidth) / 2.0;
            this.Top = (SystemParameters.PrimaryScreenHeight - this.ActualHeight) / 2.0; 
            PlaylistViewModelBase viewModel = this.DataContext as PlaylistViewModelBase;
            if (viewModel != null) 
            {
                switch (viewModel.ViewType) 
                {
              
                    // These four view types share the same two-way bindings from the model's width
                    // and height properties to the two text blocks.
                    case Evtavo.Platform.Enums.PlaylistEditViewType.ContentList:
                    case Evtavo.Platform.Enums.PlaylistEditViewType.PageMain:
                    case Evtavo.Platform.Enums.PlaylistEditViewType.MainSound:
                    case Evtavo.Platform.Enums.PlaylistEditViewType.ImageTextList:
                        Binding txbPlaylistWidthBind = new Binding
                        {
                            Source = viewModel.PlayListModel,
                            Path = new PropertyPath("width", new object[0]),
                            Mode = BindingMode.TwoWay,
                            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                        };
                        this.txbPlaylistWidth.SetBinding(TextBlock.TextProperty, txbPlaylistWidthBind);
                        Binding txbPlaylistHeigthBind = new Binding
                        {
                            Source = viewModel.PlayListModel,
                            Path = new PropertyPath("height", new object[0]),
                            Mode = BindingMode.TwoWay,
                            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                        };
                        this.txbPlaylistHeigth.SetBinding(TextBlock.TextProperty, txbPlaylistHeigthBind);
                        break;
                    case Evtavo.Platform.Enums.PlaylistEditViewType.FoldScreen:
                        // For fold screens the sizes come from the first scene's page border fold
                        // model and are copied once, not bound.
                        FoldModel foldModel = null;
                        try
                        {
                            // Any broken link in this chain, such as a missing page or border,
                            // throws and is caught, leaving foldModel null and the texts
                            // unchanged.
                            foldModel = viewModel.PlayListModel.sceneItems.FirstOrDefault().page.border.Fold;
                        }
                        catch (Exception)
                        {
                            foldModel = null;
                        }
                        if (foldModel != null)
                        {
                            this.txbPlaylistHeigth.Text = foldModel.RealHeight.ToString();
                            this.txbPlaylistWidth.Text = foldModel.RealWidth.ToString();
                        }
                        break;
                    
                }
            }
        }

        private void EW_Closed(object sender, EventArgs e) 
        {
            // Failures from ExcelBLL.CloseJS are swallowed so that CloedExpansion is still
            // invoked.
            try
            {
                ExcelBLL.CloseJS();
            }
            catch (Exception)
            {
               
            }
            if (CloedExpansion != null)
                CloedExpansion();
        }
    }
}
