/*
 * Backs a window that creates or edits an advanced program, which is a named list of schedule
 * groups. The constructor loads the known screens and the product model specifications, keeping
 * one entry per model name as the big-model list. Choosing a screen, by serial or directly, sets
 * its width and height and selects the matching big and small models. Choosing a big model
 * rebuilds the small-model list. On load, the window title selects edit mode (fetch the stored
 * groups by name) or add mode (restore the last size and start empty); saving stamps the name,
 * renumbers groups and hands the list to OperatInfo, while closing hands it null.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Newtonsoft.Json;
using Evtavo.Platform.BLL.ReportData;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.DBModel.Model;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.AdvancedProgram.ViewModel
{
    public class AddProgramViewModel : ViewModelBase
    {
        /// <summary>
        /// 产品型号列表
        /// </summary>
        List<ProductModelSpecificationModel> productModels;
        /// <summary>
        /// 选择大型号
        /// </summary>
        ProductModelSpecificationModel _selectBigModel;

        /// <summary>
        /// Selecting a big model narrows SmallModels to every specification sharing its ModelName;
        /// other code reads SmallModels right after this setter, so the rebuild must happen here.
        /// </summary>
        public ProductModelSpecificationModel SelectBigModel
        {
            get { return _selectBigModel; }
            set
            {
                SetProperty(ref _selectBigModel, value);

                // A null big model clears only the small selection; SmallModels keeps its last
                // contents.
                if (_selectBigModel == null)
                {
                    SelectSmallModel = null;
                    return;
                }
                else { SmallModels = new ObservableCollection<ProductModelSpecificationModel>(productModels.Where(x => x.ModelName == _selectBigModel.ModelName)); }
            }
        }

        /// <summary>
        /// 选择小型号
        /// </summary>
        ProductModelSpecificationModel _selectSmallModel;

        public ProductModelSpecificationModel SelectSmallModel
        {
            get { return _selectSmallModel; }
            set
            {
                SetProperty(ref _selectSmallModel, value);

            }
        }

        /// <summary>
        /// 大型号列表
        /// </summary>
        ObservableCollection<ProductModelSpecificationModel> _bigModels;

        public ObservableCollection<ProductModelSpecificationModel> BigModels
        {
            get { return _bigModels; }
            set { SetProperty(ref _bigModels, value); }
        }

        /// <summary>
        /// 小型号列表
        /// </summary>
        ObservableCollection<ProductModelSpecificationModel> _smallModels;

        public ObservableCollection<ProductModelSpecificationModel> SmallModels
        {
            get { return _smallModels; }
            set { SetProperty(ref _smallModels, value); }
        }
        /// <summary>
        /// Callback that receives the finished group list on save, or null when the window is
        /// closed.
        /// </summary>
        public Action<List<ScheduleData>> OperatInfo { get; set; }


        /// <summary>
        /// 分组数据
        /// </summary>
        ObservableCollection<ScheduleData> _scheduleDataList;

        public ObservableCollection<ScheduleData> ScheduleDataList
        {
            get { return _scheduleDataList; }
            set { SetProperty(ref _scheduleDataList, value); }
        }
        /// <summary>
        /// 标题
        /// </summary>
        string _title;

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// 宽度
        /// </summary>
        double _width;

        /// <summary>
        /// Every assignment, including those made by SelectScreen and OnLoaded, writes the value to
        /// the config under "ScheduleWidth" before updating the field, so the next add session
        /// starts from it.
        /// </summary>
        public double width
        {
            get { return _width; }
            set
            {
                ConfigFileManager.SetKeyAndValue("ScheduleWidth", value + "");
                SetProperty(ref _width, value);
            }
        }
        /// <summary>
        /// 高度
        /// </summary>
        double _height;

        /// <summary>
        /// Stored under "ScheduleHeight" in the same way as width, on every assignment.
        /// </summary>
        public double height
        {
            get { return _height; }
            set
            {
                ConfigFileManager.SetKeyAndValue("ScheduleHeight", value + "");
                SetProperty(ref _height, value);
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        string _remark;

        public string remark
        {
            get { return _remark; }

            set { SetProperty(ref _remark, value); }
        }






        //控制屏幕类型
        string _controlRange;

        /// <summary>
        /// This getter and the five like it below substitute "-" for a null or empty value and
        /// store it, so the view shows a placeholder instead of a blank.
        /// </summary>
        public string ControlRange
        {
            get {
                if (string.IsNullOrEmpty(_controlRange))
                {

                    _controlRange = "-";
                }
                return _controlRange; 
            }
            set { SetProperty(ref _controlRange, value); }
        }

        string _maxWidth;

        public string MaxWidth
        {
            get
            {
                if (string.IsNullOrEmpty(_maxWidth))
                {
                    _maxWidth = "-";
                }
                return _maxWidth; 
            }
            set { SetProperty(ref _maxWidth, value); }
        }


        string _maxHeigth;

        public string MaxHeigth
        {
            get
            {
                if (string.IsNullOrEmpty(_maxHeigth))
                {
                    _maxHeigth = "-";
                }
                return _maxHeigth; 
            }
            set { SetProperty(ref _maxHeigth, value); }
        }


        string _capacity;

        public string Capacity
        {
            get
            {
                if (string.IsNullOrEmpty(_capacity))
                {

                    _capacity = "-";
                }
                return _capacity; 
            }
            set { SetProperty(ref _capacity, value); }
        }

        string _grayLevel;

        public string GrayLevel
        {
            get
            {
                if (string.IsNullOrEmpty(_grayLevel))
                {

                    _grayLevel = "-";
                }
                return _grayLevel; 
            }
            set { SetProperty(ref _grayLevel, value); }
        }


        string _otherInfo;

        public string OtherInfo
        {
            get
            {
                if (string.IsNullOrEmpty(_otherInfo))
                {
                    _otherInfo = "-";
                }
                return _otherInfo; 
            }
            set { SetProperty(ref _otherInfo, value); }
        }

        string _communicationInterface;

        public string CommunicationInterface
        {
            get
            {

                if (string.IsNullOrEmpty(_communicationInterface))
                {

                    _communicationInterface = "-";
                }
                return _communicationInterface; 
            }
            set { SetProperty(ref _communicationInterface, value); }
        }
        #region 绑定型号

        public AddProgramViewModel()
        {
            ScreenList = ScreenProtoStore.GetInstance().Screenlist;

            productModels = ProductModelSpecificationData.GetProductModelSpecificationDataList();

            // Groups by ModelName and keeps the first entry of each group, in order of first
            // appearance; for specs A-x, A-y, B-z this gives A-x and B-z.
            BigModels = new ObservableCollection<ProductModelSpecificationModel>(productModels.GroupBy(x => x.ModelName).Select(x => x.ToList().FirstOrDefault()));

        }
        #endregion



        string _risplayScreen;

        /// <summary>
        /// Looks up the screen whose Sn equals the new value; with no match SelectScreen becomes
        /// null, which leaves width, height and the model selection as they were.
        /// </summary>
        public string risplayScreen
        {
            get { return _risplayScreen; }
            set
            {
                SetProperty(ref _risplayScreen, value);
                if (ScreenList != null)
                    SelectScreen = ScreenList.FirstOrDefault(x => x.Sn == _risplayScreen);
            }
        }


        string _series;
        public string BigModelName
        {
            get { return _series; }
            set
            {
                SetProperty(ref _series, value);
                // A null or empty name leaves the current big model untouched; an unmatched name
                // sets it to null, which also clears the small selection.
                if (!string.IsNullOrEmpty(BigModelName))
                {
                    SelectBigModel = BigModels.FirstOrDefault(x => x.ModelName == BigModelName);
                }


            }
        }
        List<string> _seriesData;

        public List<string> SeriesData
        {
            get
            {

                return _seriesData;



            }
            set { SetProperty(ref _seriesData, value); }
        }




        string _equipment;

        /// <summary>
        /// The lookup searches the current SmallModels, so BigModelName has to be set first for the
        /// small model to be found.
        /// </summary>
        public string SmallModelName
        {
            get { return _equipment; }
            set
            {
                SetProperty(ref _equipment, value);
                if (!string.IsNullOrEmpty(SmallModelName))
                {
                    SelectSmallModel = SmallModels.FirstOrDefault(x => x.SmallModelName == SmallModelName);
                }


            }
        }
        List<string> _equipmentDate;

        public List<string> equipmentData
        {
            get
            {

                return _equipmentDate;



            }
            set { SetProperty(ref _equipmentDate, value); }
        }




        ScreenProtoModel mScreenProtoModel;

        public ScreenProtoModel SelectScreen
        {
            get { return mScreenProtoModel; }
            set
            {
                SetProperty(ref mScreenProtoModel, value);

                // Order matters: SelectBigModel must be assigned before SmallModels is searched,
                // because that assignment is what refills SmallModels for the screen's model name.
                if (SelectScreen != null)
                {

                    width = SelectScreen.Width;
                    height = SelectScreen.Height;
                    var productName = productModels.FirstOrDefault(x => x.ProductName == SelectScreen.ProductName);

                    // If the screen's ProductName matches no specification, both selections are
                    // cleared; if only the small lookup fails, the previous small selection stays.
                    if (productName != null)
                    {
                        var selectBigModel = BigModels.FirstOrDefault(x => x.ModelName == productName.ModelName);

                        if (selectBigModel != null)
                        {
                            SelectBigModel = selectBigModel;

                            var selectSmallModel = SmallModels.FirstOrDefault(x => x.ProductName == SelectScreen.ProductName);

                            if (selectSmallModel != null)
                            {
                                SelectSmallModel = selectSmallModel;

                            }
                        }
                    }
                    else { SelectBigModel = null; SelectSmallModel = null; }




                }
            }
        }
        ObservableCollection<ScreenProtoModel> mScreenList;

        public ObservableCollection<ScreenProtoModel> ScreenList
        {
            get
            {
                return mScreenList;

            }
            set { SetProperty(ref mScreenList, value); }
        }


        ObservableCollection<RootObject> _rootJsonData;

        public ObservableCollection<RootObject> RootJsonData
        {
            get { return _rootJsonData; }
            set { SetProperty(ref _rootJsonData, value); }
        }


        string _advancedPalyListName;

        public string AdvancedPalyListName
        {
            get { return _advancedPalyListName; }
            set
            {
                // Null is stored as-is, since Replace cannot run on it.
                if (value == null)
                {
                    SetProperty(ref _advancedPalyListName, value);

                    return;
                }
                // Each listed ASCII or full-width symbol is removed from the name, one entry after
                // another in array order, before it is stored; for example "My-Show 1" becomes
                // "MyShow1".
                var str = new string[] { "'", "'delete", "?", "<", ">", "%", @"""""", @",", "." ,">=","=<","_",";","||",@"\", "{", "}", "\"", "[", @"]", "&", "/", "-", "|", " ", "''", "@", "!", "#", "$", "^", "*", "~", "`", "-", "+", "=", ":", "，", "。", "、", "‘", "“", "；", "：", "【", "】", "！", "￥", "……", "（", "）", "——" };

                for (int i = 0; i < str.Length; i++)
                {
                    value = value.Replace(str[i], string.Empty);
                }

                SetProperty(ref _advancedPalyListName, value);
            }
        }

        #region 初始化界面效果
        /// <summary>
        /// Each read builds a new command that can always execute.
        /// </summary>
        public ICommand Loaded
        {
            get
            {
                return new DelegateCommand<object>(OnLoaded, arg => true);
            }
        }

        /// <summary>
        /// 载入事件
        /// </summary>
        /// <param name="obj">窗口</param>
        public void OnLoaded(object obj)
        {
            // The mode is chosen by comparing Title with two localized strings; a title matching
            // neither leaves ScheduleDataList as it was before the grid refresh.
            if (Title == ResourceDictionaryManager.GetResource("AS_EditCombineProgram", null))
            {
                ReportUserData.ProgramMgReport("express_super_program", AdvancedPalyListName, "Express编辑高级节目");

                // Only groups whose TimeList holds at least one entry are kept; a null TimeList
                // makes the comparison false, so that group is dropped too.
                ScheduleDataList = new ObservableCollection<ScheduleData>(ScheduleBLL.GetInstance().GetModelByName(AdvancedPalyListName).Where(x => x.TimeList?.Count > 0).ToList());

            }
            else if (Title == ResourceDictionaryManager.GetResource("AS_AddCombineProgram", null))
            {
                var width = ConfigFileManager.GetValueByKey("ScheduleWidth");

                var height = ConfigFileManager.GetValueByKey("ScheduleHeight");

                // The last saved size is restored, or 1366 x 768 is used if none was stored. The
                // stored text may hold a fraction, such as "1366.5".
                this.width = string.IsNullOrEmpty(width) ? 1366 : double.Parse(width);
                this.height = string.IsNullOrEmpty(height) ? 768 : double.Parse(height);

                ScheduleDataList = new ObservableCollection<ScheduleData>();

            }

            // Both modes end by sorting the groups by GroupID.
            FlushDataGrid();
        }
        #endregion

        #region 提交
        public ICommand SaveCommand
        {
            get
            {
                return new DelegateCommand<object>(OnSaveCommand, arg => true);
            }
        }
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="obj"></param>
        internal void OnSaveCommand(object obj)
        {
            // A null, empty or whitespace-only name shows a message and stops before anything is
            // changed or handed back.
            if (string.IsNullOrWhiteSpace(AdvancedPalyListName))
            {
                WaitingBox.ShowResource("UC_PlaylistManage_NameIsNull", 5, 5);

                return;
            }
            // The program name is copied onto each group and each of its relations so that
            // everything saved shares one name.
            foreach (var item in ScheduleDataList)
            {
                item.Name = AdvancedPalyListName;

                foreach (var schedule in item.RelationList)
                {
                    schedule.scheduleName = AdvancedPalyListName;

                }

            }

            // Renumbering runs after the names are set and before the list is passed on, so the
            // receiver sees GroupIDs starting at 1 in the current order.
            FlushGroupID();

            OperatInfo.Invoke(ScheduleDataList?.ToList());
        }
        #endregion

        #region 关闭窗口
        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand<object>(OnCloseCommand, arg => true);
            }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="obj"></param>
        public void OnCloseCommand(object obj)
        {
            // Passing null tells the receiver that nothing was saved; the command parameter must
            // be the Window, as it is cast and closed.
            OperatInfo?.Invoke(null);

            ((System.Windows.Window)obj).Close();
        }
        #endregion

        #region 刷新GroupID
        /// <summary>
        /// 刷新GroupID
        /// </summary>
        private void FlushGroupID()
        {
            // Groups are numbered from 1 in list order, and each relation whose scheduleuuid is
            // not "Bottom" takes its group's number as text; with three groups the second gets
            // GroupID 2 and relations "2".
            int i = 1;
            foreach (var item in ScheduleDataList)
            {
                item.GroupID = i;
                item.RelationList = item.RelationList.Select(x =>
                {
                    if (x.scheduleuuid != "Bottom")
                    {
                        x.scheduleuuid = i + "";



                    }

                    return x;
                }).ToList();
                i++;

            }

        }
        #endregion



        #region 刷新DataGrid控件
        /// <summary>
        /// 刷新DataGrid控件
        /// </summary>
        public void FlushDataGrid()
        {
            // The collection is replaced rather than sorted in place, so the view gets a property
            // change and redraws in GroupID order.
            ScheduleDataList = new ObservableCollection<ScheduleData>(ScheduleDataList?.OrderBy(x => x.GroupID)?.ToList());
        }
        #endregion


        //读取设备型号
        public void ReadEquipmentType()
        {

            string json;
            // Reads DeviceInformation.json from File\JsonFile under the application work path and
            // deserializes it into a RootObject.
            using (StreamReader r = new StreamReader(ConfigFileManager.AppWorkPath + @"\File\JsonFile\DeviceInformation.json"))
            {
                json = r.ReadToEnd();
            }

            var activityDB = iJsonConvert.DeserializeObject<RootObject>(json);
        }
    }
}
