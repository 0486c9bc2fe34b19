/*
 * Shows a dialog for adding a program and fills two linked combo boxes from a device-information
 * JSON file. ReadEquipmentType reads the file into ContentData, lists Item's property names as
 * series entries and then hooks the series box's selection event. Picking a series rebuilds the
 * equipment box from the property names of TUModel or TBModel. The handlers depend on ContentData,
 * so ReadEquipmentType must run before any series is chosen.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Newtonsoft.Json;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.ViPlex.Express.Views.Controls;


namespace Evtavo.ViPlex.Express.AdvancedProgram.View
{
    /// <summary>
    ///     AddProgramWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AddProgramWindow : Window
    {
        public AddProgramWindow()
        {
            InitializeComponent();
            Owner = GlobalVariable.MainWindow;
            // DataContext must already be an AddProgramViewModel when the window loads, or the
            // cast throws; the command receives this window as its parameter.
            Loaded += (sender, e) => ((ViewModel.AddProgramViewModel)DataContext).Loaded.Execute(this);
        }

        /// <summary>
        /// Enter in the height box moves focus to the description box, just as width_KeyDown moves
        /// it from width to height.
        /// </summary>
        private void height_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DescTextBox.Focus();
            }
        }

        private void width_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                height.Focus();
            }
        }

        private string TempFilePath;

        /// <summary>
        /// Raw JSON text kept by ReadEquipmentType so the selection handlers can deserialize it
        /// again without rereading the file.
        /// </summary>
        private string ContentData;

        public void ReadEquipmentType()
        {
            var SeriesItemLists = SeriesItemCombox.Items;


            // The file lives under the application's work path; if it is missing, the StreamReader
            // throws before any entry is added.
            TempFilePath = ConfigFileManager.AppWorkPath + "\\File\\JsonFile\\DeviceInformation.json";
            using (StreamReader reader = new StreamReader(TempFilePath))
            {
                ContentData = reader.ReadToEnd();
            }

            //反序列化到类，对象中
            var obj = iJsonConvert.DeserializeObject<Item>(ContentData);

            // Entries come from Item's declared properties, TU and TB, not from the JSON keys, so
            // the list is the same whatever the file holds.
            var geps = typeof(Item).GetProperties();
            foreach (var item in geps)
            {
                ComboBoxItem combox = new ComboBoxItem
                {
                    Content = item.Name
                };
                SeriesItemLists.Add(combox);
            }

            // Subscribed only after the series entries are added, so filling the list raises no
            // selection handling here.
            SeriesItemCombox.SelectionChanged += SeriesItemCombox_SelectionChanged;
        }

        private void SeriesItemCombox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var EquipmentTypeLists = EquipmentItemCombox.Items;
            // Cleared first so switching series replaces the equipment entries; a series other
            // than TU or TB leaves the box empty.
            EquipmentTypeLists.Clear();

            // A ComboBoxItem's ToString gives its type name, a colon and its content, e.g.
            // "System.Windows.Controls.ComboBoxItem: TU"; splitting on ':' leaves " TU", which
            // Trim turns into "TU".
            string SeriesItemTemp = SeriesItemCombox.SelectedItem.ToString()?.Split(':')[1];
            if (SeriesItemTemp.Trim() == "TU")
            {
                //设备型号为TUModel相关类型
                var obj = iJsonConvert.DeserializeObject<TUModel>(ContentData);
                var typeName = typeof(TUModel).GetProperties();
                foreach (var item in typeName)
                {
                    ComboBoxItem combox = new ComboBoxItem
                    {
                        Content = item.Name
                    };
                    EquipmentTypeLists.Add(combox);
                }
            }
            else if (SeriesItemTemp.Trim() == "TB")
            {
                //设备型号为TBModel相关类型
                var obj = iJsonConvert.DeserializeObject<TBModel>(ContentData);
                var typeName = typeof(TBModel).GetProperties();
                foreach (var item in typeName)
                {
                    ComboBoxItem combox = new ComboBoxItem
                    {
                        Content = item.Name
                    };
                    EquipmentTypeLists.Add(combox);
                }
            }

            EquipmentItemCombox.SelectionChanged += EquipmentItemCombox_SelectionChanged;
        }

        private void EquipmentItemCombox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //反序列化到类，对象中
            var obj = iJsonConvert.DeserializeObject<RootObject>(ContentData);
        }
    }


    /// <summary>
    /// Shape of the device file: one object per series, each keyed by model name.
    /// </summary>
    public class Item
    {
        [JsonProperty("TU")] public TUModel TU { get; set; }
        [JsonProperty("TB")] public TBModel TB { get; set; }
    }

    public class TUModel
    {
        [JsonProperty("TU20")] public Properties TU20 { get; set; }
        [JsonProperty("TU20Pro")] public Properties TU20Pro { get; set; }
    }

    public class TBModel
    {
        [JsonProperty("TB40")] public Properties TB40 { get; set; }
        [JsonProperty("TB60")] public Properties TB60 { get; set; }
    }

    public class Properties
    {
        [JsonProperty("FW")] public string FW { get; set; }
        [JsonProperty("MAXWIDTH")] public int MAXWIDTH { get; set; }
        [JsonProperty("MAXHEIGHT")] public int MAXHEIGHT { get; set; }
        [JsonProperty("RL")] public string RL { get; set; }
        [JsonProperty("HDDJ")] public string HDDJ { get; set; }
        [JsonProperty("QT")] public int QT { get; set; }
        [JsonProperty("TXJK")] public string TXJK { get; set; }
    }

    public class RootObject
    {
        [JsonProperty("Items")] public Item Items { get; set; }
    }
}
