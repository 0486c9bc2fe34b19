/*
 * A WPF user control that edits the background-music list held in the bound AudioListData. It lets
 * the user add MP3 files, remove one entry or the whole list, reorder entries and switch the play
 * policy between ORDER and RANDOM. Dependency properties carry the list, the media kind and the
 * duration settings in and out, and every add and delete keeps TotalDuration equal to the running
 * sum of the entries' durations. On Loaded, the control uses MediaType to choose which duration
 * options and panels to show, sums the durations and derives DurationType. Each added file is
 * hashed with MD5, copied under that name into the config folder and the user's Media folder, and
 * timed with an ffmpeg-based helper.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model.JsonModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_BGMusic.xaml 的交互逻辑
    /// </summary>
    public partial class UC_BGMusic : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Bindable state that the host sets and reads back; each property keeps its registered
        /// default (0, null or false) until the host assigns it.
        /// </summary>
        public static readonly DependencyProperty MediaTypeProperty = DependencyProperty.Register("MediaType", typeof(int), typeof(UC_BGMusic), new PropertyMetadata(0));
        public static readonly DependencyProperty AudioDataProperty = DependencyProperty.Register("AudioData", typeof(AudioListData), typeof(UC_BGMusic), new PropertyMetadata(null));
        public static readonly DependencyProperty TotalDurationProperty = DependencyProperty.Register("TotalDuration", typeof(long), typeof(UC_BGMusic), new PropertyMetadata(0L));
        public static readonly DependencyProperty DurationTypeProperty = DependencyProperty.Register("DurationType", typeof(int), typeof(UC_BGMusic), new PropertyMetadata(0));
        public static readonly DependencyProperty SelectDurationTypeProperty = DependencyProperty.Register("SelectDurationType", typeof(int), typeof(UC_BGMusic), new PropertyMetadata(0));
        public static readonly DependencyProperty TextIsSyncProperty = DependencyProperty.Register("TextIsSync", typeof(bool), typeof(UC_BGMusic), new PropertyMetadata(false));
        public static readonly DependencyProperty MediaDurationProperty = DependencyProperty.Register("MediaDuration", typeof(long), typeof(UC_BGMusic), new PropertyMetadata(0L));
        public static readonly DependencyProperty IsHideProperty = DependencyProperty.Register("IsHide", typeof(bool), typeof(UC_BGMusic), new PropertyMetadata(false));


        /// <summary>
        /// True only while UserControl_Loaded runs, so duration_type_SelectionChanged can tell
        /// setup changes from user changes and does not overwrite SelectDurationType or TextIsSync
        /// during setup.
        /// </summary>
        private bool _isLoad = false;
        public UC_BGMusic()
        {
            InitializeComponent();
        }

        public int MediaType
        {
            get { return (int)GetValue(MediaTypeProperty); }
            set { SetValue(MediaTypeProperty, value); }
        }
        public AudioListData AudioData
        {
            get { return (AudioListData)GetValue(AudioDataProperty); }
            set { SetValue(AudioDataProperty, value); }
        }

        public long TotalDuration
        {
            get { return (long)GetValue(TotalDurationProperty); }
            set { SetValue(TotalDurationProperty, value); }
        }

        public int DurationType
        {
            get { return (int)GetValue(DurationTypeProperty); }
            set { SetValue(DurationTypeProperty, value); }
        }

        public int SelectDurationType
        {
            get { return (int)GetValue(SelectDurationTypeProperty); }
            set { SetValue(SelectDurationTypeProperty, value); }
        }

        public bool TextIsSync
        {
            get { return (bool)GetValue(TextIsSyncProperty); }
            set { SetValue(TextIsSyncProperty, value); }
        }

        public long MediaDuration
        {
            get { return (long)GetValue(MediaDurationProperty); }
            set { SetValue(MediaDurationProperty, value); }
        }

        public bool IsHide
        {
            get { return (bool)GetValue(IsHideProperty); }
            set { SetValue(IsHideProperty, value); }
        }

        /// <summary>
        /// Starts each load with a zero total and with delete, up and down disabled;
        /// listView_SelectionChanged enables them again once an entry is selected.
        /// </summary>
        private void DataReset()
        {
            TotalDuration = 0;
            btn_delete.IsEnabled = false;
            btn_up.IsEnabled = false;
            btn_down.IsEnabled = false;
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoad = true;
            DataReset();

            // Fills the row beside the label: with a control width of 300 and a label width of 64,
            // the border gets 300 - 36 - 64 = 200.
            bd_comMusic.Width = uc.Width - 36 - lbl_comMusic.ActualWidth;

            // MediaType 1 and 2 each fill the combo once with two entries valued 0 and 1 (the
            // Items.Count check stops a second load from adding duplicates); MediaType 3 hides the
            // combo and the loop-type panel.
            if (MediaType == 1)
            {
                if (duration_type.Items.Count == 0)
                {
                    duration_type.Items.Add(new System.Collections.DictionaryEntry(Platform.Global.ResourceDictionaryManager.GetResource("Duration_Text_Audio"), 0));
                    duration_type.Items.Add(new System.Collections.DictionaryEntry(Platform.Global.ResourceDictionaryManager.GetResource("Duration_Audio"), 1));
                    duration_type.SelectedValuePath = "Value";
                    duration_type.DisplayMemberPath = "Key";
                }
                this.panel_duration_type.Visibility = Visibility.Visible;
                //循环播放
                type_visi.Visibility = Visibility.Visible;
                // Restores the option the user picked last time, which
                // duration_type_SelectionChanged saved into SelectDurationType.
                DurationType = SelectDurationType;
            }
            else if (MediaType == 2)
            {
                if (duration_type.Items.Count == 0)
                {
                    duration_type.Items.Add(new System.Collections.DictionaryEntry(Platform.Global.ResourceDictionaryManager.GetResource("Duration_Pic_Audio"), 0));
                    duration_type.Items.Add(new System.Collections.DictionaryEntry(Platform.Global.ResourceDictionaryManager.GetResource("Duration_Audio"), 1));
                    duration_type.SelectedValuePath = "Value";
                    duration_type.DisplayMemberPath = "Key";
                }
                this.panel_duration_type.Visibility = Visibility.Visible;
                //循环播放
                type_visi.Visibility = Visibility.Collapsed;
                DurationType = SelectDurationType;
            }
            else if (MediaType == 3)
            {
                this.panel_duration_type.Visibility = Visibility.Collapsed;
                //循环播放
                type_visi.Visibility = Visibility.Collapsed;
            }
            // count only records whether any entry exists (0 or 1); it is not the number of
            // tracks.
            int count = 0;
            if (AudioData != null && AudioData.audioList != null && AudioData.audioList.Count() > 0)
            {
                count = 1;
            }
            else
            {
                count = 0;
            }

            // An empty or missing list shows the single add button; otherwise the detail view is
            // shown and durations are summed.
            if (count == 0)
            {
                this.btn.Visibility = Visibility.Visible;
                info.Visibility = Visibility.Collapsed;
                TotalDuration = 0;
            }
            else
            {
                info.Visibility = Visibility.Visible;
                btn.Visibility = Visibility.Collapsed;
                foreach (var item in AudioData.audioList)
                {
                    //如果整除1000而不是s和ms转换
                    if (item.duration % 1000 == 0)
                    {
                        item.duration = item.duration / 1000;
                    }
                    TotalDuration += item.duration;
                }
            }

            // Any policy other than "ORDER" shows the random button, so an unknown or missing
            // value is treated like RANDOM.
            if (AudioData.playPolicy == "ORDER")
            {
                btn_loop.Visibility = Visibility.Visible;
                btn_random.Visibility = Visibility.Collapsed;
            }
            else
            {
                btn_loop.Visibility = Visibility.Collapsed;
                btn_random.Visibility = Visibility.Visible;
            }

            if (count == GlobalVariable.MAX_BGMUSIC_COUNT)
            {
                btn_add.IsEnabled = false;
            }
            // For every type other than 1 and 2, DurationType is derived here. With MediaDuration
            // 180 and tracks of 100 and 80 seconds, it becomes 1; with no tracks or a different
            // sum, it becomes 0.
            if (MediaType != 1 && MediaType != 2)
            {
                if (MediaDuration == TotalDuration && count > 0)
                {
                    DurationType = 1;
                }
                else
                {
                    DurationType = 0;
                }
            }

            // Cleared last, so only the selection changes caused by setup are kept out of
            // SelectDurationType.
            _isLoad = false;
        }


        /// <summary>
        ///添加媒体文件
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Adds files from the empty-list screen. It matches btn_add_Click but also switches
            // from the add button to the detail view as soon as the dialog returns OK.
            int count = AudioData.audioList.Count();

            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.Multiselect = true; //该值确定是否可以选择多个文件
            openFileDialog1.Filter = "MP3 |*.mp3";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                info.Visibility = Visibility.Visible;
                btn.Visibility = Visibility.Collapsed;
                foreach (string file in openFileDialog1.FileNames)
                {
                    // Once the list holds five entries, the remaining selected files are skipped
                    // and a single notice is shown.
                    if (count == 5)
                    {
                        Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowResource("Audio_Max_5", 5, 5);
                        });

                        break;
                    }
                    btn_add.IsEnabled = true;
                    //此处add
                    try
                    {
                        AudioDetail detail1 = new AudioDetail();
                        detail1.name = System.IO.Path.GetFileName(file);
                        // The copy is named after the MD5 of the file's content, so picking the
                        // same audio twice points both entries at one stored file.
                        string md5 = Platform.Global.FileManager.GetMD5WithFilePath(file);
                        string ext = System.IO.Path.GetExtension(file);

                        string path = ConfigFileManager.ConfigPath + "\\" + md5 + ext;
                        FileManager.CopyFile(file, path);


                        // dataSource keeps only the hash-based file name; originalDataSource keeps
                        // the full path of the copy in the config folder.
                        detail1.dataSource = md5 + ext;
                        detail1.originalDataSource = path;

                        string userPath = Platform.Global.ConfigFileManager.GetValueByKey("PersonalFolder", 0) + "\\Media";
                        if (!System.IO.Directory.Exists(userPath))
                        {
                            System.IO.Directory.CreateDirectory(userPath);
                        }

                        FileManager.CopyFile(path, userPath + "\\" + md5 + ext);

                        // The cast to int drops the fraction, so a 183.7-second track counts as
                        // 183. The duration is read from the file the user picked, not from the
                        // copy.
                        detail1.duration = (int)(new AudioHelper().GetMP3DurationByffmpeg(file)).TotalSeconds;
                        TotalDuration += detail1.duration;
                        // The entry is added only after both copies and the duration read succeed.
                        // If any of these steps throws, the catch shows a format notice, count is
                        // not increased and the next file is tried.
                        AudioData.audioList.Add(detail1);

                        count++;
                        if (count == 5)
                        {
                            btn_add.IsEnabled = false;
                        }
                    }
                    catch (Exception)
                    {
                        Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowResource("UnsupportedFormat", 5, 5);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 删除背景音乐（○其中○包括一级界面上用来删除背景音乐的交叉标志的删除，和二级界面用来删除媒体文件的下方删除按钮的删除）
        /// </summary>
        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing changes until the confirmation dialog calls back with "1". The callback then
            // empties the list, zeroes the total, resets DurationType and TextIsSync, and shows
            // the add button again.
            Evtavo.ViPlex.Express.Views.View.DialogWindow Dialog = new Evtavo.ViPlex.Express.Views.View.DialogWindow();
            Evtavo.ViPlex.Express.Views.ViewModel.DialogBoxViewModel dataContext = Dialog.DataContext as Evtavo.ViPlex.Express.Views.ViewModel.DialogBoxViewModel;
            string str = ResourceDictionaryManager.GetResource("Confirm_Delete_BGMusic", null);
            dataContext.SetDialogType(Evtavo.ViPlex.Express.Views.Enum.DialogTypeEnum.Question, str);
            dataContext.Callback = t =>
            {
                if (t == "1")
                {
                    this.btn.Visibility = Visibility.Visible;
                    info.Visibility = Visibility.Collapsed;
                    AudioData.audioList.Clear();
                    TotalDuration = 0;

                    DurationType = 0;
                    TextIsSync = false;
                }
            };
            Dialog.ShowDialog();
        }

        /// <summary>
        /// 添加背景音乐
        /// </summary>
        private void btn_add_Click(object sender, RoutedEventArgs e)
        {
            // Adds files from the detail view. It uses the same five-entry cap, copy steps and
            // duration reading as Button_Click.
            int count = AudioData.audioList.Count();

            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.Multiselect = true; //该值确定是否可以选择多个文件
            openFileDialog1.Filter = "MP3 |*.mp3";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                foreach (string file in openFileDialog1.FileNames)
                {
                    if (count == 5)
                    {
                        Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowResource("Audio_Max_5", 5, 5);
                        });

                        break;
                    }
                    btn_add.IsEnabled = true;
                    //此处add
                    try
                    {
                        AudioDetail detail1 = new AudioDetail();


                        detail1.name = System.IO.Path.GetFileName(file);
                        string md5 = Platform.Global.FileManager.GetMD5WithFilePath(file);
                        string ext = System.IO.Path.GetExtension(file);

                        string path = ConfigFileManager.ConfigPath + "\\" + md5 + ext;
                        FileManager.CopyFile(file, path);


                        detail1.dataSource = md5 + ext;
                        detail1.originalDataSource = path;

                        string userPath = Platform.Global.ConfigFileManager.GetValueByKey("PersonalFolder", 0) + "\\Media";
                        if (!System.IO.Directory.Exists(userPath))
                        {
                            System.IO.Directory.CreateDirectory(userPath);
                        }

                        FileManager.CopyFile(path, userPath + "\\" + md5 + ext);

                        // Durations are stored as whole seconds, which matches the units used when
                        // TotalDuration is summed on load.
                        detail1.duration = (int)(new AudioHelper().GetMP3DurationByffmpeg(file)).TotalSeconds;
                        TotalDuration += detail1.duration;
                        AudioData.audioList.Add(detail1);

                        count++;
                        if (count == 5)
                        {
                            btn_add.IsEnabled = false;
                        }
                    }
                    catch (Exception)
                    {
                        Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowResource("UnsupportedFormat", 5, 5);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 删除音频文件
        /// 单个音乐文件的删除
        /// </summary>
        private void btn_delete_Click(object sender, RoutedEventArgs e)
        {
            // Expects a selected entry; btn_delete is enabled only while listView has a selection.
            AudioDetail listItem = listView.SelectedItem as AudioDetail;

            // The entry's duration is subtracted before it is removed, so TotalDuration stays
            // equal to the sum of what remains.
            TotalDuration -= listItem.duration;
            AudioData.audioList.Remove(listItem);

            // Removing an entry always leaves room for another, so the add button is enabled again
            // even after the list was full.
            btn_add.IsEnabled = true;
            // Removing the last entry has the same effect as deleting the whole list: the add
            // screen returns and the duration settings are reset.
            if (AudioData.audioList.Count() == 0)
            {
                btn_delete.IsEnabled = false;
                this.btn.Visibility = Visibility.Visible;
                info.Visibility = Visibility.Collapsed;
                AudioData.audioList.Clear();
                TotalDuration = 0;

                DurationType = 0;
                TextIsSync = false;
            }
        }


        /// 设置播放类型为“随机播放”
        private void btn_loop_Click(object sender, RoutedEventArgs e)
        {

            // Switches to random play and shows the button that switches back.
            btn_loop.Visibility = Visibility.Collapsed;
            btn_random.Visibility = Visibility.Visible;
            AudioData.playPolicy = "RANDOM";
        }

        /// 设置播放类型为“循环播放”
        private void btn_random_Click(object sender, RoutedEventArgs e)
        {
            // Switches back to ordered play and shows the button that switches to random.
            btn_random.Visibility = Visibility.Collapsed;
            btn_loop.Visibility = Visibility.Visible;
            AudioData.playPolicy = "ORDER";
        }

        private void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the move buttons in range. Up is disabled on the first entry, down on the
            // last, and both when only one entry exists, so btn_up_Click and btn_down_Click always
            // find a neighbour at index - 1 or index + 1.
            if (listView.SelectedItem != null)
            {
                btn_delete.IsEnabled = true;
                if (listView.Items.Count == 1)
                {
                    btn_up.IsEnabled = false;
                    btn_down.IsEnabled = false;
                }
                else if (listView.SelectedIndex == 0)
                {
                    btn_up.IsEnabled = false;
                    btn_down.IsEnabled = true;
                }
                else if (listView.SelectedIndex == listView.Items.Count - 1)
                {
                    btn_up.IsEnabled = true;
                    btn_down.IsEnabled = false;
                }
                else
                {
                    btn_up.IsEnabled = true;
                    btn_down.IsEnabled = true;
                }
            }
            else
            {
                btn_delete.IsEnabled = false;
                btn_up.IsEnabled = false;
                btn_down.IsEnabled = false;
            }
        }
        /// <summary>
        /// 排序上移
        /// </summary>
        private void btn_up_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the selected entry with the one above it and selects it again, which runs
            // listView_SelectionChanged so the move buttons match the new position.
            int index = listView.SelectedIndex;
            AudioDetail temp = AudioData.audioList[index];
            AudioDetail last = AudioData.audioList[index - 1];
            var item = temp;
            AudioData.audioList[index] = last;
            AudioData.audioList[index - 1] = item;

            listView.SelectedItem = item;
        }

        /// <summary>
        /// 排序下移
        /// </summary>
        private void btn_down_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the selected entry with the one below it and selects it again, which updates
            // the move buttons for the new index.
            int index = listView.SelectedIndex;
            AudioDetail temp = AudioData.audioList[index];
            AudioDetail next = AudioData.audioList[index + 1];
            var item = temp;
            AudioData.audioList[index] = next;
            AudioData.audioList[index + 1] = item;

            listView.SelectedItem = item;
        }

        /// <summary>
        /// Index 0 hides the sync panel and, when the user made the change, clears TextIsSync and
        /// stores 0. Any other index shows the panel and stores 1. During load, only the panel
        /// visibility changes.
        /// </summary>
        private void duration_type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (duration_type.SelectedIndex == 0)
            {
                panel_sync.Visibility = Visibility.Collapsed;
                if (!_isLoad)
                {
                    TextIsSync = false;
                    SelectDurationType = 0;
                }
            }
            else
            {
                panel_sync.Visibility = Visibility.Visible;
                if (!_isLoad)
                    SelectDurationType = 1;
            }
        }

        /// <summary>
        /// The label works as a toggle that expands or collapses the bottom area.
        /// </summary>
        private void lbl_comMusic_Click(object sender, RoutedEventArgs e)
        {
            if (bottom.Visibility == System.Windows.Visibility.Visible)
            {
                bottom.Visibility = Visibility.Collapsed;
            }
            else
            {
                bottom.Visibility = Visibility.Visible;
            }
        }
    }
}
