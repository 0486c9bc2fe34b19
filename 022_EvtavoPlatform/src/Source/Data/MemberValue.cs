/*
 * Supplies fixed option lists made of label-and-code pairs. Each Get method builds a new
 * collection of MemberValue items: Member holds the display text, mostly looked up by key from
 * Global.ResourceDictionaryManager, and Mvalue (int) and/or Svalue (string) hold the code that
 * goes with that label. The methods share no state and each call allocates new items, so changes
 * to one returned list never show up in another, and localized labels reflect the resources at the
 * moment of the call. A few lists also read outside state: GetTimeZone uses TimeZoneTool and the
 * CurrentLanguage setting, GetBorderType reads the border image folder, and GetQGDirs uses the
 * startup path. Which of Mvalue or Svalue carries the code differs from list to list, and list
 * order often differs from code order, so callers must match on the field that list sets, not on
 * the index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Evtavo.Platform.Source.Data
{
    /// <summary>
    /// Serves both as the item type and as the factory for the option lists, so every Get method is
    /// an instance method. A caller needs an instance, even an empty one, just to ask for a list.
    /// Fields the initializers leave out keep their defaults: 0 for Mvalue, null for Member, Svalue
    /// and ImagePath.
    /// </summary>
    public class MemberValue
    {
        /// <summary>
        /// Holds the text shown for an entry. It is null on the image-only entries that
        /// GetBorderType adds. In GetTimeZone it holds the zone ID instead of readable text.
        /// </summary>
        private string _member;
        /// <summary>
        /// 值的文本
        /// </summary>
        public string Member
        {
            get
            {
                return _member;
            }
            set
            {
                _member = value;
            }
        }

        /// <summary>
        /// Holds the numeric code for an entry. Lists that set only Svalue leave it at 0 on every
        /// item, so a match on Mvalue there would hit the first entry.
        /// </summary>
        private int _mvalue;
        /// <summary>
        /// 值
        /// </summary>
        public int Mvalue
        {
            get
            {
                return _mvalue;
            }
            set
            {
                _mvalue = value;
            }
        }

        /// <summary>
        /// 显示图片路径
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// Holds the string code for an entry. Lists that set only Mvalue leave it null. In
        /// GetTimeZone and the date lists it holds display text (a readable zone name or a
        /// formatted sample date), not a code.
        /// </summary>
        private string _sValue;
        /// <summary>
        /// 值
        /// </summary>
        public string Svalue
        {
            get
            {
                return _sValue;
            }
            set
            {
                _sValue = value;
            }
        }
        /// <summary>
        /// 动画类型
        /// </summary>
        /// <returns></returns>
        public List<MemberValue> GetAnimationTypeList()
        {
            // Mvalue codes here are not contiguous: 0, 1, then blocks such as 16–22, 32–35, 48–53,
            // up to 240–243. The resource key suffixes also skip numbers (…20, 30, 33…). So list
            // position, key number and Mvalue are three separate things, and none can be computed
            // from another. To add an animation, append an entry with both its code and its key
            // stated explicitly. Each label is fetched and then passed through ToString(), so a
            // lookup that yields no object would throw here rather than leave a blank label.
            List<MemberValue> members = new List<MemberValue>()
{
new MemberValue(){ Mvalue = 0,Member=Global.ResourceDictionaryManager.GetResource("AnimationType1", null).ToString()},
     new MemberValue(){ Mvalue = 1,Member=Global.ResourceDictionaryManager.GetResource("AnimationType2", null).ToString()},
         new MemberValue(){ Mvalue = 16,Member=Global.ResourceDictionaryManager.GetResource("AnimationType3", null).ToString()},
       new MemberValue(){ Mvalue = 17,Member=Global.ResourceDictionaryManager.GetResource("AnimationType4", null).ToString()},
      new MemberValue(){ Mvalue = 18,Member=Global.ResourceDictionaryManager.GetResource("AnimationType5", null).ToString()},
     new MemberValue(){ Mvalue = 19,Member=Global.ResourceDictionaryManager.GetResource("AnimationType6", null).ToString()},
     new MemberValue(){ Mvalue = 20,Member=Global.ResourceDictionaryManager.GetResource("AnimationType7", null).ToString()},
     new MemberValue(){ Mvalue = 21,Member=Global.ResourceDictionaryManager.GetResource("AnimationType8", null).ToString()},
     new MemberValue(){ Mvalue = 22,Member=Global.ResourceDictionaryManager.GetResource("AnimationType9", null).ToString()},
     new MemberValue(){ Mvalue = 32,Member=Global.ResourceDictionaryManager.GetResource("AnimationType10", null).ToString()},
      new MemberValue(){ Mvalue = 33,Member=Global.ResourceDictionaryManager.GetResource("AnimationType11", null).ToString()},
      new MemberValue(){ Mvalue = 34,Member=Global.ResourceDictionaryManager.GetResource("AnimationType12", null).ToString()},
      new MemberValue(){ Mvalue = 35,Member=Global.ResourceDictionaryManager.GetResource("AnimationType13", null).ToString()},
      new MemberValue(){ Mvalue = 48,Member=Global.ResourceDictionaryManager.GetResource("AnimationType14", null).ToString()},
      new MemberValue(){ Mvalue = 49,Member=Global.ResourceDictionaryManager.GetResource("AnimationType15", null).ToString()},
      new MemberValue(){ Mvalue = 50,Member=Global.ResourceDictionaryManager.GetResource("AnimationType16", null).ToString()},
      new MemberValue(){ Mvalue = 51,Member=Global.ResourceDictionaryManager.GetResource("AnimationType17", null).ToString()},
      new MemberValue(){ Mvalue = 52,Member=Global.ResourceDictionaryManager.GetResource("AnimationType18", null).ToString()},
      new MemberValue(){ Mvalue = 53,Member=Global.ResourceDictionaryManager.GetResource("AnimationType19", null).ToString()},
      new MemberValue(){ Mvalue = 64,Member=Global.ResourceDictionaryManager.GetResource("AnimationType20", null).ToString()},
      new MemberValue(){ Mvalue = 65,Member=Global.ResourceDictionaryManager.GetResource("AnimationType30", null).ToString()},
       new MemberValue(){ Mvalue = 96,Member=Global.ResourceDictionaryManager.GetResource("AnimationType33", null).ToString()},
       new MemberValue(){ Mvalue = 97,Member=Global.ResourceDictionaryManager.GetResource("AnimationType34", null).ToString()},

            new MemberValue(){ Mvalue = 112,Member=Global.ResourceDictionaryManager.GetResource("AnimationType35", null).ToString()},

            new MemberValue(){ Mvalue = 144,Member=Global.ResourceDictionaryManager.GetResource("AnimationType37", null).ToString()},
            new MemberValue(){ Mvalue = 160,Member=Global.ResourceDictionaryManager.GetResource("AnimationType38", null).ToString()},
             new MemberValue(){ Mvalue = 176,Member=Global.ResourceDictionaryManager.GetResource("AnimationType39", null).ToString()},

              new MemberValue(){ Mvalue = 192,Member=Global.ResourceDictionaryManager.GetResource("AnimationType41", null).ToString()},
            new MemberValue(){ Mvalue = 193,Member=Global.ResourceDictionaryManager.GetResource("AnimationType42", null).ToString()},
            new MemberValue(){ Mvalue = 194,Member=Global.ResourceDictionaryManager.GetResource("AnimationType43", null).ToString()},
             new MemberValue(){ Mvalue = 195,Member=Global.ResourceDictionaryManager.GetResource("AnimationType44", null).ToString()},
              new MemberValue(){ Mvalue = 208,Member=Global.ResourceDictionaryManager.GetResource("AnimationType45", null).ToString()},
            new MemberValue(){ Mvalue = 209,Member=Global.ResourceDictionaryManager.GetResource("AnimationType46", null).ToString()},
            new MemberValue(){ Mvalue = 210,Member=Global.ResourceDictionaryManager.GetResource("AnimationType47", null).ToString()},
            new MemberValue(){ Mvalue = 211,Member=Global.ResourceDictionaryManager.GetResource("AnimationType48", null).ToString()},

        new MemberValue(){ Mvalue = 240,Member=Global.ResourceDictionaryManager.GetResource("AnimationType53", null).ToString()},
        new MemberValue(){ Mvalue = 241,Member=Global.ResourceDictionaryManager.GetResource("AnimationType54", null).ToString()},
        new MemberValue(){ Mvalue = 242,Member=Global.ResourceDictionaryManager.GetResource("AnimationType55", null).ToString()},
        new MemberValue(){ Mvalue = 243,Member=Global.ResourceDictionaryManager.GetResource("AnimationType56", null).ToString()}
            };
            // Returns a List rather than an ObservableCollection, so adding or removing items
            // after binding raises no change notification.
            return members;

        }
        /// <summary>
        /// 素材比例参数
        /// </summary>
        /// <returns></returns>
        public List<MemberValue> GetAspectRatioList()
        {
            // The codes are 0, 2, 3 and 4, with no 1. The resource key suffix matches the Mvalue
            // in each entry, so an entry's key and code stay in step.
            List<MemberValue> members = new List<MemberValue>()
{
    new MemberValue(){ Mvalue = 0,Member=Global.ResourceDictionaryManager.GetResource("AspectRatio0", null).ToString()},
     new MemberValue(){ Mvalue = 2,Member=Global.ResourceDictionaryManager.GetResource("AspectRatio2", null).ToString()},
     new MemberValue(){ Mvalue = 3,Member=Global.ResourceDictionaryManager.GetResource("AspectRatio3", null).ToString()},
     new MemberValue(){ Mvalue = 4,Member=Global.ResourceDictionaryManager.GetResource("AspectRatio4", null).ToString()},
            };
            return members;

        }
        /// <summary>
        /// 播放次数
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetDisplayCount()
        {
            // The first entry uses −1 for the localized "Infinite" label, and 1 through 10 follow
            // with labels equal to their codes. Code that reads the chosen Mvalue must treat −1 as
            // a separate case and not as a count.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Infinite", null),Mvalue = -1},
new MemberValue(){ Member = "1",Mvalue = 1},
            new MemberValue(){ Member = "2",Mvalue = 2},
                        new MemberValue(){ Member = "3",Mvalue = 3},
                        new MemberValue(){ Member = "4",Mvalue = 4},
                        new MemberValue(){ Member = "5",Mvalue = 5},
                        new MemberValue(){ Member = "6",Mvalue = 6},
                        new MemberValue(){ Member = "7",Mvalue = 7},
                        new MemberValue(){ Member = "8",Mvalue = 8},
                        new MemberValue(){ Member = "9",Mvalue = 9},
                        new MemberValue(){ Member = "10",Mvalue = 10},


            };
            return members;
        }
        /// <summary>
        /// 滚动速度
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetScrollSpeedList()
        {
            // Ten speed levels with Mvalue 1–10 equal to their number. The two ends get extra
            // localized text: level 1 uses the oneMin resource as its whole label, and level 10
            // shows "10" followed by the fiveMax resource text.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("oneMin", null),Mvalue = 1},
            new MemberValue(){ Member = "2",Mvalue = 2},
                        new MemberValue(){ Member = "3",Mvalue = 3},
                        new MemberValue(){ Member = "4",Mvalue = 4},
                        new MemberValue(){ Member = "5",Mvalue = 5},
                        new MemberValue(){ Member = "6",Mvalue = 6},
                        new MemberValue(){ Member = "7",Mvalue = 7},
                        new MemberValue(){ Member = "8",Mvalue = 8},
                        new MemberValue(){ Member = "9",Mvalue = 9},
                        new MemberValue(){ Member = "10"+Global.ResourceDictionaryManager.GetResource("fiveMax", null),Mvalue = 10},


            };
            return members;
        }
        /// <summary>
        /// Table scrolling offers three localized speeds whose codes start at 2 (2, 3, 4), so the
        /// first item's Mvalue is 2 and not 0 or 1.
        /// </summary>
        public ObservableCollection<MemberValue> GetTableScrollSpeedList()
        {
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("TableScrollSpeed1", null),Mvalue = 2},
    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TableScrollSpeed2", null),Mvalue = 3},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("TableScrollSpeed3", null),Mvalue = 4},
                    

            };
            return members;
        }
        /// <summary>
        /// 亮度周期
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetBrightnessPeriodList()
        {
            // The shown number and the code are offset by two: the label runs from 3 to 60 while
            // Mvalue runs from 1 to 58. For example, picking "10" yields Mvalue 8, and a stored
            // Mvalue of 20 displays as "22". When extending the range, keep label = Mvalue + 2.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
            new MemberValue(){ Member = "3",Mvalue = 1},
            new MemberValue(){ Member = "4",Mvalue = 2},
                        new MemberValue(){ Member = "5",Mvalue = 3},
                        new MemberValue(){ Member = "6",Mvalue = 4},
                        new MemberValue(){ Member = "7",Mvalue = 5},
                        new MemberValue(){ Member = "8",Mvalue = 6},
                        new MemberValue(){ Member = "9",Mvalue = 7},
                        new MemberValue(){ Member = "10",Mvalue = 8},
                        new MemberValue(){ Member = "11",Mvalue = 9},
                        new MemberValue(){ Member = "12",Mvalue = 10},
                          new MemberValue(){ Member = "13",Mvalue = 11},
                        new MemberValue(){ Member = "14",Mvalue = 12},
                        new MemberValue(){ Member = "15",Mvalue = 13},
                        new MemberValue(){ Member = "16",Mvalue = 14},
                        new MemberValue(){ Member = "17",Mvalue = 15},
                        new MemberValue(){ Member = "18",Mvalue = 16},
                        new MemberValue(){ Member = "19",Mvalue = 17},
                        new MemberValue(){ Member = "20",Mvalue = 18},
                          new MemberValue(){ Member = "21",Mvalue = 19},
                        new MemberValue(){ Member = "22",Mvalue = 20},
                        new MemberValue(){ Member = "23",Mvalue = 21},
                        new MemberValue(){ Member = "24",Mvalue = 22},
                        new MemberValue(){ Member = "25",Mvalue = 23},
                        new MemberValue(){ Member = "26",Mvalue = 24},
                        new MemberValue(){ Member = "27",Mvalue = 25},
                        new MemberValue(){ Member = "28",Mvalue = 26},
                          new MemberValue(){ Member = "29",Mvalue = 27},
                        new MemberValue(){ Member = "30",Mvalue = 28},
                        new MemberValue(){ Member = "31",Mvalue = 29},
                        new MemberValue(){ Member = "32",Mvalue = 30},
                        new MemberValue(){ Member = "33",Mvalue = 31},
                        new MemberValue(){ Member = "34",Mvalue = 32},
                        new MemberValue(){ Member = "35",Mvalue = 33},
                        new MemberValue(){ Member = "36",Mvalue = 34},
                          new MemberValue(){ Member = "37",Mvalue = 35},
                        new MemberValue(){ Member = "38",Mvalue = 36},
                        new MemberValue(){ Member = "39",Mvalue = 37},
                        new MemberValue(){ Member = "40",Mvalue = 38},
                        new MemberValue(){ Member = "41",Mvalue = 39},
                        new MemberValue(){ Member = "42",Mvalue = 40},
                        new MemberValue(){ Member = "43",Mvalue = 41},
                        new MemberValue(){ Member = "44",Mvalue = 42},
                          new MemberValue(){ Member = "45",Mvalue = 43},
                        new MemberValue(){ Member = "46",Mvalue = 44},
                        new MemberValue(){ Member = "47",Mvalue = 45},
                        new MemberValue(){ Member = "48",Mvalue = 46},
                        new MemberValue(){ Member = "49",Mvalue = 47},
                        new MemberValue(){ Member = "50",Mvalue = 48},
                        new MemberValue(){ Member = "51",Mvalue = 49},
                        new MemberValue(){ Member = "52",Mvalue = 50},
                          new MemberValue(){ Member = "53",Mvalue = 51},
                        new MemberValue(){ Member = "54",Mvalue = 52},
                        new MemberValue(){ Member = "55",Mvalue = 53},
                        new MemberValue(){ Member = "56",Mvalue = 54},
                        new MemberValue(){ Member = "57",Mvalue = 55},
                        new MemberValue(){ Member = "58",Mvalue = 56},
                        new MemberValue(){ Member = "59",Mvalue = 57},
                        new MemberValue(){ Member = "60",Mvalue = 58},
                    

            };
            return members;
        }
        /// <summary>
        /// 亮度调节次数
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetBrightnessCountList()
        {
            // Uses the same two-step offset as the brightness period list, but over a shorter
            // range: labels 3–10 map to Mvalue 1–8. So "5" yields 3, and a stored 8 displays as
            // "10".
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
            new MemberValue(){ Member = "3",Mvalue = 1},
            new MemberValue(){ Member = "4",Mvalue = 2},
                        new MemberValue(){ Member = "5",Mvalue = 3},
                        new MemberValue(){ Member = "6",Mvalue = 4},
                        new MemberValue(){ Member = "7",Mvalue = 5},
                        new MemberValue(){ Member = "8",Mvalue = 6},
                        new MemberValue(){ Member = "9",Mvalue = 7},
                        new MemberValue(){ Member = "10",Mvalue = 8},
                    

            };
            return members;
        }
        /// <summary>
        /// 滚动速度P23
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetScrollSpeedList1()
        {
            // A shorter version of GetScrollSpeedList covering levels 1–5. Level 1 shows the
            // oneMin text and level 5 shows "5" followed by the fiveMax text, with Mvalue equal to
            // the level.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("oneMin", null),Mvalue = 1},
            new MemberValue(){ Member = "2",Mvalue = 2},
                        new MemberValue(){ Member = "3",Mvalue = 3},
                        new MemberValue(){ Member = "4",Mvalue = 4},
                        new MemberValue(){ Member = "5"+Global.ResourceDictionaryManager.GetResource("fiveMax", null),Mvalue = 5},         

            };
            return members;
        }
        /// <summary>
        /// 滚动速度计算方式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetScrollSpeedTypeList()
        {
            // Two ways of setting scroll speed, coded 0 and 1. The labels come from the
            // ScrollS_SetByLevel and ScrollS_SetByPx resources.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("ScrollS_SetByLevel", null),Mvalue = 0},
    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("ScrollS_SetByPx", null),Mvalue = 1},
                    

            };
            return members;
        }
        /// <summary>
        /// 温度方式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetTempStyleList()
        {
            // Both code fields are set and agree ("1" with 1, "0" with 0), so a caller may match
            // on either. The list starts with code 1, so index 0 does not equal code 0.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
            new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TempDIsplayStyle1", null),Svalue = "1", Mvalue = 1},
            new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TempDIsplayStyle2", null),Svalue = "0", Mvalue = 0},
                    

            };
            return members;
        }
        /// <summary>
        /// WIFI认证
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetEncryptionModeList()
        {
            // Only two modes are offered, coded 0 (localized None) and 2 (WPA2-PSKMode text). No
            // entry uses 1, so a stored 1 matches nothing in this list.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("None", null),Mvalue = 0},
    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("WPA2-PSKMode", null),Mvalue = 2},


            };
            return members;
        }
        /// <summary>
        /// 边框滚动方式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetScrollType3()
        {
            // Two border directions. Each carries a string code (CLOCK_WISE or ANTI_CLOCK_WISE)
            // and a numeric code (5 or 6), and the two stay paired.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("BorderScrollType1", null),Svalue = "CLOCK_WISE", Mvalue = 5},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("BorderScrollType2", null),Svalue = "ANTI_CLOCK_WISE", Mvalue = 6},

            };
            return members;
        }


        /// <summary>
        /// 滚动方式(普通文本)
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetScrollType()
        {
            // Sets only Svalue, so every entry keeps Mvalue 0. Selection has to go by Svalue. It
            // offers four marquee directions plus PAN_LEFT.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("TextScrollType1Z", null),Svalue = "MARQUEE_LEFT"},
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TextScrollType2Z", null),Svalue = "MARQUEE_RIGHT"},
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TextScrollType3Z", null),Svalue = "MARQUEE_DOWN"},
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TextScrollType4Z", null),Svalue = "MARQUEE_UP"},      
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TextScrollType5Z", null),Svalue = "PAN_LEFT"},     

            };
            return members;
        }
        /// <summary>
        /// 滚动方式(普通文本)
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetScrollType10()
        {
            // The same entries and labels as GetScrollType, but without PAN_LEFT. A stored
            // PAN_LEFT value therefore finds no match in this list.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("TextScrollType1Z", null),Svalue = "MARQUEE_LEFT"},
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TextScrollType2Z", null),Svalue = "MARQUEE_RIGHT"},
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TextScrollType3Z", null),Svalue = "MARQUEE_DOWN"},
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TextScrollType4Z", null),Svalue = "MARQUEE_UP"},           

            };
            return members;
        }
        /// <summary>
        /// 滚动方式(实时信息)
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetDisplayTypeRT()
        {
            // Three display modes coded PAGE_SWITCH, SCROLL and STATIC. The SCROLL label reuses
            // the AnimationType50 resource text.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("UC_MediaBasicAttribute_Page", null),Svalue = "PAGE_SWITCH"},
    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("AnimationType50", null),Svalue = "SCROLL"},
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("UC_MediaBasicAttribute_Static", null),Svalue = "STATIC"},

            };
            return members;
        }
        /// <summary>
        /// 样式(实时信息)
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetStyleRT()
        {
            // Four styles coded as the strings "1" to "4", not as Mvalue. Mvalue stays 0 on every
            // entry.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("RT_Style1", null),Svalue = "1"},
    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("RT_Style2", null),Svalue = "2"},
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("RT_Style3", null),Svalue = "3"},
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("RT_Style4", null),Svalue = "4"},

            };
            return members;
        }
        /// <summary>
        /// 温度单位
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetTemperatureUnit()
        {
            // Mvalue gives the scale (0 for Celsius, 1 for Fahrenheit), and Svalue gives the
            // symbol to print. Both degree-only entries share Svalue "°", so Svalue alone cannot
            // identify a choice. Matching needs Mvalue together with Member or position. For
            // example, "°(F)" gives Mvalue 1 and prints "°".
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = "℃",Svalue = "℃",Mvalue = 0 },
    new MemberValue(){ Member ="°(C)",Svalue = "°",Mvalue = 0 },
                    new MemberValue(){ Member = "℉",Svalue = "℉",Mvalue = 1 },
                    new MemberValue(){ Member = "°(F)",Svalue = "°",Mvalue =1 },
                 
            };
            return members;
        }
        /// <summary>
        /// 风速单位
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetWindSpeedUnit()
        {
            // For km/h and m/s, Svalue is a fixed unit string. For the third entry (Mvalue 2),
            // Svalue is the localized Level text, so its stored string changes with the UI
            // language while its Mvalue does not.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = "km/h",Svalue = "km/h",Mvalue = 0},
    new MemberValue(){ Member ="m/s",Svalue = "m/s",Mvalue = 1},
                    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("Level", null) ,Svalue =Global.ResourceDictionaryManager.GetResource("Level", null),Mvalue = 2},
                 
            };
            return members;
        }
        /// <summary>
        /// 气压单位
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetAirPressureUnit()
        {
            // Six pressure units with Mvalue 0–5 in list order, so index and Mvalue agree here.
            // Svalue repeats the label, including the "c㎡" character in the last unit.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = "kPa",Svalue = "kPa",Mvalue = 0},
    new MemberValue(){ Member ="bar",Svalue = "bar",Mvalue = 1},
            new MemberValue(){ Member ="atm",Svalue = "atm",Mvalue = 2},
                    new MemberValue(){ Member ="mmHg",Svalue = "mmHg",Mvalue = 3},
                      new MemberValue(){ Member ="Torr",Svalue = "Torr",Mvalue = 4},
                        new MemberValue(){ Member ="kgf/c㎡",Svalue = "kgf/c㎡",Mvalue = 5},
                 
            };
            return members;
        }
        /// <summary>
        /// 滚动方式1
        /// </summary>
        /// <returns></returns>
        public  ObservableCollection<MemberValue> GetScrollType1()
        {
            // Two options with string codes MARQUEE_LEFT and MARQUEE_UP. The labels come from the
            // TextScrollType1 and TextScrollType4 keys, not the "Z" keys used by GetScrollType.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("TextScrollType1", null),Svalue = "MARQUEE_LEFT"},
    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TextScrollType4", null),Svalue = "MARQUEE_UP"},
                 
            };
            return members;

        }
        /// <summary>
        /// 滚动方式2
        /// </summary>
        /// <returns></returns>
        public  ObservableCollection<MemberValue> GetScrollType2()
        {
            // Two options with string codes MARQUEE_LEFT and MARQUEE_RIGHT, labelled from
            // TextScrollType1 and TextScrollType2. Mvalue is left at 0 on both.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("TextScrollType1", null),Svalue = "MARQUEE_LEFT"},
    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("TextScrollType2", null),Svalue = "MARQUEE_RIGHT"},
                 
            };
            return members;

        }
        /// <summary>
        /// 重复类型
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetRepetitionType()
        {
            // Code 0 means every day and code 1 means the localized Custom option.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Every_day", null),Mvalue = 0},
                    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Custom", null),Mvalue = 1},
                 
            };
            return members;
        }
        /// <summary>
        /// 重复类型
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetRepetitionType1()
        {
            // Also uses codes 0 and 1, but here 1 means weekly and not custom. A stored 1
            // therefore means different things depending on which of the two repetition lists
            // produced it.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Every_day", null),Mvalue = 0},
                    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("EveryWeek", null),Mvalue = 1},

            };
            return members;
        }
        /// <summary>
        /// 生效日期
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetEffectDateType()
        {
            // Code 0 is the AS_AllTime option and 1 is Custom. It reuses the same Custom label as
            // GetRepetitionType.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("AS_AllTime", null),Mvalue = 0},
                    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Custom", null),Mvalue = 1},
                 
            };
            return members;
        }
        /// <summary>
        /// 视频源
        /// </summary>
        /// <returns></returns>
        public List<MemberValue> GetVideoResList()
        {
            // The localized label is fetched once into a local and used as the second entry's
            // Member.
            string VideoSource_Inside = Global.ResourceDictionaryManager.GetResource("VideoSource_Inside", null);
            // HDMI comes first with Mvalue 1, and the built-in source comes second with 0. Index
            // and code are swapped, so select by Mvalue.
            List<MemberValue> members = new List<MemberValue>()
{   
    new MemberValue(){ Member = "HDMI",Mvalue = 1},
    new MemberValue(){ Member =VideoSource_Inside,Mvalue = 0},

            };
            return members;
        }
        /// <summary>
        /// 视频源
        /// </summary>
        /// <returns></returns>
        public List<MemberValue> GetVideoSourceList()
        {
            // Builds the same two entries as GetVideoResList, with HDMI as 1 and the built-in
            // source as 0. The two methods return separate lists.
            string VideoSource_Inside = Global.ResourceDictionaryManager.GetResource("VideoSource_Inside", null);
            List<MemberValue> members = new List<MemberValue>()
{   
    new MemberValue(){ Member = "HDMI",Mvalue = 1},
    new MemberValue(){ Member =VideoSource_Inside,Mvalue = 0},

            };
            return members;
        }
        /// <summary>
        /// 字体类型
        /// </summary>
        /// <returns></returns>
        public List<MemberValue> GetFontList()
        {
            // Three Chinese font names get localized labels. Their Svalue stays the fixed family
            // name, so the stored value does not depend on the UI language.
            string SimSun = Global.ResourceDictionaryManager.GetResource("FontList_SimSun", null);
            string KaiTi = Global.ResourceDictionaryManager.GetResource("FontList_KaiTi", null);
            string MicrosoftYaHei = Global.ResourceDictionaryManager.GetResource("FontList_MicrosoftYaHei", null);
            // Svalue is the family name as written, including the space in "Microsoft YaHei".
            // Member is the visible text, which is the same as Svalue for the first three entries.
            List<MemberValue> members = new List<MemberValue>()
{   
    new MemberValue(){ Member = "Arial",Svalue = "Arial"},
    new MemberValue(){ Member = "Calibri",Svalue = "Calibri"},
    new MemberValue(){ Member = "Wingdings2",Svalue = "Wingdings2"},
    new MemberValue(){ Member = SimSun,Svalue = "SimSun"},
    new MemberValue(){ Member = KaiTi,Svalue = "KaiTi"},
    new MemberValue(){ Member = MicrosoftYaHei,Svalue = "Microsoft YaHei"},
    
            };
            return members;
        }
        /// <summary>
        /// 导出方式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetExportOprList()
        {
            // Two export modes coded 1 and 2, with labels from the PlaylistExport_ToPlayCopy and
            // PlaylistExport_ToPlayCover resources.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("PlaylistExport_ToPlayCopy", null),Mvalue = 1},
    new MemberValue(){ Member =Global.ResourceDictionaryManager.GetResource("PlaylistExport_ToPlayCover", null),Mvalue = 2},
                    

            };
            return members;
        }
        /// <summary>
        /// 日期格式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetDateStyle()
        {
            // Member holds the pattern shown in the list and Svalue holds the fixed sample date
            // formatted with it. Mvalue holds the code, and the codes are out of list order: 0, 9,
            // 1, 2, 10, 3, 11, 4, 5, 6, 12, 7, 13, 8. The sample's day is 15, which cannot be a
            // month, so day-first and month-first patterns render differently. For example,
            // M/d/yyyy shows month 1 first and d/M/yyyy shows day 15 first.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>();

            // The year, month and day suffixes come from resources and are joined into the custom
            // format string without escaping. Any date-format letters they contain would therefore
            // be formatted as date parts, while characters with no format meaning are copied as
            // literal text. The result is year, suffix, two-digit month, suffix, two-digit day,
            // suffix.
            members.Add(new MemberValue() { Member = "$yyyy年$MM月$dd日", Svalue = String.Format("{0:yyyy" + Global.ResourceDictionaryManager.GetResource("Year", null) + "MM" + Global.ResourceDictionaryManager.GetResource("Month", null) + "dd" + Global.ResourceDictionaryManager.GetResource("Day", null) + "}", Convert.ToDateTime("2008-1-15")), Mvalue = 0 });
            // Builds the same layout as the line above but with single-letter M and d, so month 1
            // prints as "1" rather than "01". Member is the same text as the previous entry, so
            // only Svalue and Mvalue (9 instead of 0) tell the two apart.
            members.Add(new MemberValue() { Member = "$yyyy年$MM月$dd日", Svalue = String.Format("{0:yyyy" + Global.ResourceDictionaryManager.GetResource("Year", null) + "M" + Global.ResourceDictionaryManager.GetResource("Month", null) + "d" + Global.ResourceDictionaryManager.GetResource("Day", null) + "}", Convert.ToDateTime("2008-1-15")), Mvalue = 9 });
            // Each "/" is escaped with a backslash so it prints literally. Unescaped, "/" in a
            // custom format becomes the current culture's date separator, which could differ. This
            // entry yields month, day, year with no leading zeros.
            members.Add(new MemberValue() { Member = "$M/$d/$yyyy", Svalue = String.Format("{0:M\\/d\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 1 });
            members.Add(new MemberValue() { Member = "$MM/$dd/$yyyy", Svalue = String.Format("{0:MM\\/dd\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 2 });
            members.Add(new MemberValue() { Member = "$d/$M/$yyyy", Svalue = String.Format("{0:d\\/M\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 10 });
            members.Add(new MemberValue() { Member = "$dd/$MM/$yyyy", Svalue = String.Format("{0:dd\\/MM\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 3 });
            members.Add(new MemberValue() { Member = "$yyyy/$M/$d", Svalue = String.Format("{0:yyyy\\/M\\/d}", Convert.ToDateTime("2008-1-15")), Mvalue = 11 });
            members.Add(new MemberValue() { Member = "$yyyy/$MM/$dd", Svalue = String.Format("{0:yyyy\\/MM\\/dd}", Convert.ToDateTime("2008-1-15")), Mvalue = 4 });
            members.Add(new MemberValue() { Member = "$M-$d-$yyyy", Svalue = String.Format("{0:M-d-yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 5 });
            members.Add(new MemberValue() { Member = "$MM-$dd-$yyyy", Svalue = String.Format("{0:MM-dd-yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 6 });
            members.Add(new MemberValue() { Member = "$d-$M-$yyyy", Svalue = String.Format("{0:d-M-yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 12 });
            members.Add(new MemberValue() { Member = "$dd-$MM-$yyyy", Svalue = String.Format("{0:dd-MM-yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 7 });
            members.Add(new MemberValue() { Member = "$yyyy-$M-$d", Svalue = String.Format("{0:yyyy-M-d}", Convert.ToDateTime("2008-1-15")), Mvalue = 13 });
            // The hyphen patterns need no escaping because "-" is not a format character and is
            // copied as is. yyyy-MM-dd gives zero-padded ISO-style order with code 8.
            members.Add(new MemberValue() { Member = "$yyyy-$MM-$dd", Svalue = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime("2008-1-15")), Mvalue = 8 });

            return members;
        }

        /// <summary>
        /// 日期格式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetZHDateStyle()
        {
            // Builds the same fourteen patterns and codes as GetDateStyle, but the first two use
            // the literal characters 年, 月 and 日 instead of resource text, so their samples do not
            // depend on the UI language.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
            {
                new MemberValue(){ Member = "$yyyy年$MM月$dd日", Svalue = String.Format("{0:yyyy年MM月dd日}",Convert.ToDateTime("2008-1-15")),Mvalue = 0 },
                new MemberValue(){ Member = "$yyyy年$MM月$dd日", Svalue = String.Format("{0:yyyy年M月d日}", Convert.ToDateTime("2008-1-15")), Mvalue = 9 },
                new MemberValue(){ Member = "$M/$d/$yyyy", Svalue = String.Format("{0:M\\/d\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 1 },
                new MemberValue(){ Member = "$MM/$dd/$yyyy", Svalue = String.Format("{0:MM\\/dd\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 2 },
                new MemberValue(){ Member = "$d/$M/$yyyy", Svalue = String.Format("{0:d\\/M\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 10 },
                new MemberValue(){ Member = "$dd/$MM/$yyyy", Svalue = String.Format("{0:dd\\/MM\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 3 },
                new MemberValue(){ Member = "$yyyy/$M/$d", Svalue = String.Format("{0:yyyy\\/M\\/d}", Convert.ToDateTime("2008-1-15")), Mvalue = 11 },
                new MemberValue(){ Member = "$yyyy/$MM/$dd", Svalue = String.Format("{0:yyyy\\/MM\\/dd}", Convert.ToDateTime("2008-1-15")), Mvalue = 4 },
                new MemberValue(){ Member = "$M-$d-$yyyy", Svalue = String.Format("{0:M-d-yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 5 },
                new MemberValue(){ Member = "$MM-$dd-$yyyy", Svalue = String.Format("{0:MM-dd-yyyy}", Convert.ToDateTime("2008-1-15")) ,Mvalue = 6 },
                new MemberValue(){ Member = "$d-$M-$yyyy", Svalue = String.Format("{0:d-M-yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 12 },
                new MemberValue(){ Member = "$dd-$MM-$yyyy", Svalue = String.Format("{0:dd-MM-yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 7 },
                new MemberValue(){ Member = "$yyyy-$M-$d", Svalue = String.Format("{0:yyyy-M-d}", Convert.ToDateTime("2008-1-15")), Mvalue = 13 },
                new MemberValue(){ Member = "$yyyy-$MM-$dd", Svalue = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime("2008-1-15")), Mvalue = 8 },



        };
            return members;
        }
        /// <summary>
        /// 日期格式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetDateStyle1()
        {
            // Has the twelve numeric patterns of GetZHDateStyle with the same codes, minus the two
            // year-month-day text entries. Codes 0 and 9 therefore never appear in this list.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
            {
                new MemberValue(){ Member = "$M/$d/$yyyy", Svalue = String.Format("{0:M\\/d\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 1 },
                new MemberValue(){ Member = "$MM/$dd/$yyyy", Svalue = String.Format("{0:MM\\/dd\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 2 },
                new MemberValue(){ Member = "$d/$M/$yyyy", Svalue = String.Format("{0:d\\/M\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 10 },
                new MemberValue(){ Member = "$dd/$MM/$yyyy", Svalue = String.Format("{0:dd\\/MM\\/yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 3 },
                new MemberValue(){ Member = "$yyyy/$M/$d", Svalue = String.Format("{0:yyyy\\/M\\/d}", Convert.ToDateTime("2008-1-15")), Mvalue = 11 },
                new MemberValue(){ Member = "$yyyy/$MM/$dd", Svalue = String.Format("{0:yyyy\\/MM\\/dd}", Convert.ToDateTime("2008-1-15")), Mvalue = 4 },
                new MemberValue(){ Member = "$M-$d-$yyyy", Svalue = String.Format("{0:M-d-yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 5 },
                new MemberValue(){ Member = "$MM-$dd-$yyyy", Svalue = String.Format("{0:MM-dd-yyyy}", Convert.ToDateTime("2008-1-15")) ,Mvalue = 6 },
                new MemberValue(){ Member = "$d-$M-$yyyy", Svalue = String.Format("{0:d-M-yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 12 },
                new MemberValue(){ Member = "$dd-$MM-$yyyy", Svalue = String.Format("{0:dd-MM-yyyy}", Convert.ToDateTime("2008-1-15")), Mvalue = 7 },
                new MemberValue(){ Member = "$yyyy-$M-$d", Svalue = String.Format("{0:yyyy-M-d}", Convert.ToDateTime("2008-1-15")), Mvalue = 13 },
                new MemberValue(){ Member = "$yyyy-$MM-$dd", Svalue = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime("2008-1-15")), Mvalue = 8 },

        };
            return members;
        }
        /// <summary>
        /// 时间格式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetTimeStyle()
        {
            // Sets only Member and Mvalue (0 and 1). Svalue is null on both entries.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
new MemberValue(){ Member = "HH:MM:SS",Mvalue = 0},
                    new MemberValue(){ Member = "H:MM:SS",Mvalue = 1},
            };
            return members;
        }
        /// <summary>
        /// 获取时区信息
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetTimeZone()
        {
            // Gets the zone data from TimeZoneTool. The output keeps that list's order, one entry
            // per zone.
            List<BLL.Screen.ScreenCtrl.TimeManage.Model.CustomeTimeZone> timeZoneList= BLL.Screen.ScreenCtrl.TimeManage.TimeZoneTool.GetTimeZoneList();       

            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>();
            // The language code decides which name field becomes the display text. The comparison
            // is an exact, case-sensitive string match, so only "ZH" and "JP" pick localized names
            // and every other value falls to the ID branch.
            string curLanguage = Global.ConfigFileManager.GetValueByKey("CurrentLanguage", 0);
            // In this list Member holds the zone ID (the code) and Svalue holds the readable text,
            // the reverse of most other lists. Bindings must show Svalue and store Member. For
            // example, an item with ChineseName N and UTCOffset O gives Svalue "N(O)".
            if(curLanguage == "ZH")
                {
                foreach (var item in timeZoneList)
                {
                    members.Add(new MemberValue() { Member = item.TimeZoneID, Svalue = item.ChineseName + "(" + item.UTCOffset + ")" });
                }

            }else if(curLanguage == "JP")
                {
                foreach (var item in timeZoneList)
                {
                    // Same layout as the Chinese branch but uses the JPName field.
                    members.Add(new MemberValue() { Member = item.TimeZoneID, Svalue = item.JPName + "(" + item.UTCOffset + ")" });
                }
            }
            else
                {
                foreach (var item in timeZoneList)
                {
                    // Without a matching language the ID appears twice: as Member and as the name
                    // part of Svalue, e.g. ID Z with offset O gives Svalue "Z(O)".
                    members.Add(new MemberValue() { Member = item.TimeZoneID, Svalue = item.TimeZoneID + "(" + item.UTCOffset + ")" });
                }
            }

            return members;
        }
        /// <summary>
        /// 外形类型1
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue>GetShapeTypeList1()
        {

            // Two clock shapes coded 0 and 1, using the same labels and codes as the first two
            // entries of GetShapeTypeList.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Media_AnalogClock_ShapeTypeR", null),Mvalue = 0},
        new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Media_AnalogClock_ShapeTypeO", null),Mvalue = 1},

            };
            return members;
        }
        /// <summary>
        /// 外形类型
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetShapeTypeList()
        {

            // Adds a third option, the localized Number label with code 2, to the two shapes of
            // GetShapeTypeList1. A stored 2 only matches in this list.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Media_AnalogClock_ShapeTypeR", null),Mvalue = 0},
        new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Media_AnalogClock_ShapeTypeO", null),Mvalue = 1},
                new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Number", null),Mvalue = 2},

            };
            return members;
        }
        /// <summary>
        /// 文本效果类型
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetTextEffectType()
        {
            // Two text effects coded 0 and 1, labelled from the Suspension and Stroke resources.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Suspension", null),Mvalue = 0},
        new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Stroke", null),Mvalue = 1},
           };
            return members;
        }
        /// <summary>
        /// 多彩渐变文本类型
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetColorfulTextType()
        {
            // Several entries share one Svalue: five horizontal, five vertical and five oblique
            // gradients each use a single code. So the stored string gives only the gradient kind,
            // and Member or list position is what separates, for example, LevelGradient2 from
            // LevelGradient6. A lookup by Svalue returns the first entry of its group.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Hollow", null),Svalue = "TEXTURE"},
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("LevelGradient2", null),Svalue = "GRADIENT_HORIZONTAL"},
        new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("LevelGradient3", null),Svalue = "GRADIENT_HORIZONTAL"},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("LevelGradient4", null),Svalue = "GRADIENT_HORIZONTAL"},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("LevelGradient5", null),Svalue = "GRADIENT_HORIZONTAL"},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("LevelGradient6", null),Svalue = "GRADIENT_HORIZONTAL"},
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("VerticalGradient2", null),Svalue = "GRADIENT_VERTICAL"},
        new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("VerticalGradient3", null),Svalue = "GRADIENT_VERTICAL"},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("VerticalGradient4", null),Svalue = "GRADIENT_VERTICAL"},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("VerticalGradient5", null),Svalue = "GRADIENT_VERTICAL"},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("VerticalGradient6", null),Svalue = "GRADIENT_VERTICAL"},
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("SlopeGradient2", null),Svalue = "GRADIENT_OBLIQUE"},
        new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("SlopeGradient3", null),Svalue = "GRADIENT_OBLIQUE"},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("SlopeGradient4", null),Svalue = "GRADIENT_OBLIQUE"},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("SlopeGradient5", null),Svalue = "GRADIENT_OBLIQUE"},
            new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("SlopeGradient6", null),Svalue = "GRADIENT_OBLIQUE"},
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("FadeInFadeOut", null),Svalue = "FADE_IN_FADE_OUT"},
           };
            return members;
        }
        /// <summary>
        /// 地址获取方式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetProtocolTypeList()
        {
            // The display names and codes differ: IPv4 is coded "IP", IPv6 is "IPV6", and the
            // dual-stack choice is "IPV4V6".
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
                {
                    new MemberValue(){ Member = "IPv4" ,Svalue ="IP"},
                    new MemberValue(){ Member = "IPv6" ,Svalue ="IPV6"},
                    new MemberValue(){ Member = "IPv4/IPv6" ,Svalue ="IPV4V6"},
                };
            return members;
        }

        /// <summary>
        /// Authentication codes are strings from "-1" to "3", so a stored code must be compared as
        /// text. "-1" is the localized NotSet entry and "0" is None, which makes them different
        /// choices.
        /// </summary>
        public ObservableCollection<MemberValue> GetAuthTypeList()
        {
            ObservableCollection<MemberValue> members1 = new ObservableCollection<MemberValue>()
                {
                    new MemberValue(){Member = Global.ResourceDictionaryManager.GetResource("NotSet", null),Svalue = "-1"},
                    new MemberValue(){Member = Global.ResourceDictionaryManager.GetResource("None", null),Svalue = "0"},
                    new MemberValue(){Member = "PAP",Svalue = "1"},
                    new MemberValue(){Member = "CHAP",Svalue = "2"},
                    new MemberValue(){Member = "PAP/CHAP",Svalue = "3"}
                };
            return members1;
        }
        /// <summary>
        /// 传感器类型
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetSersorType()
        {
            // Two sensor types coded 0 and 1. Both labels come from resources.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Nova", null),Mvalue = 0},
    new MemberValue() { Member = Global.ResourceDictionaryManager.GetResource("NengHui", null), Mvalue = 1 },

            };
            return members;
        }
        /// <summary>
        /// 格子屏展开方向
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetQGDirs()
        {
            // Each entry carries both a string code (HORIZONTAL or VERTICAL) and a numeric one.
            // Horizontal is listed first but coded 1, and vertical is coded 0. ImagePath is built
            // from Application.StartupPath plus an Images subfolder, so it depends on where the
            // program was launched from and is not checked for existence here.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("Fold_Hor", null),Svalue = "HORIZONTAL", Mvalue = 1,ImagePath=Application.StartupPath+"\\Images\\Fold_Ver.png"},
    new MemberValue() { Member = Global.ResourceDictionaryManager.GetResource("Fold_Ver", null), Svalue = "VERTICAL", Mvalue = 0,ImagePath= Application.StartupPath + "\\Images\\Fold_Hor.png" },


            };
            return members;
        }
        /// <summary>
        /// 数字 num-startNum
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetNums(int startNum ,int count)
        {
            // Builds consecutive numbers whose label is the number's text and whose Mvalue is the
            // number itself.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>();
            // The upper bound is inclusive, so count + 1 entries come out. For example, startNum 1
            // and count 3 give 1, 2, 3, 4. A negative count leaves the list empty.
            for (int i = startNum; i <= startNum + count; i++)
            {
                members.Add(new MemberValue() { Member = i.ToString(), Mvalue = i });
            }

            return members;
        }
        /// <summary>
        /// 边框样式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetBorderType()
        {
            // Six fixed entries come first: NoneBorder with code 0, then the Border label plus a
            // letter A–E with codes 1–5. Image borders found on disk are numbered after them.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>();
            // Code 0 is the only entry with no letter suffix.
            members.Add(new MemberValue() { Member = Global.ResourceDictionaryManager.GetResource("NoneBorder", null), Mvalue = 0 });
            members.Add(new MemberValue() { Member = Global.ResourceDictionaryManager.GetResource("Border", null) + "A", Mvalue = 1 });
            members.Add(new MemberValue() { Member = Global.ResourceDictionaryManager.GetResource("Border", null) + "B", Mvalue = 2 });
            members.Add(new MemberValue() { Member = Global.ResourceDictionaryManager.GetResource("Border", null) + "C", Mvalue = 3 });
            members.Add(new MemberValue() { Member = Global.ResourceDictionaryManager.GetResource("Border", null) + "D", Mvalue = 4 });
            members.Add(new MemberValue() { Member = Global.ResourceDictionaryManager.GetResource("Border", null) + "E", Mvalue = 5 });
            // If the configured folder is missing, the result is just the six fixed entries.
            if (System.IO.Directory.Exists(Global.ConfigFileManager.BorderImageFilePath))
            {
                //得到指定路径下的文件列表
                System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(Global.ConfigFileManager.BorderImageFilePath);
                // GetFileSystemInfos returns files and subfolders in an order the call does not
                // sort. A file's code depends on that order, so adding or removing a bitmap can
                // shift the codes of the files after it.
                System.IO.FileSystemInfo[] fail = dir.GetFileSystemInfos();
                // Image codes start at 6, right after the fixed entries' 0–5.
                int m = 6;
                foreach (System.IO.FileSystemInfo fsi in fail)
                {
                    // The extension test is an exact, case-sensitive match, so only names ending
                    // in lowercase ".bmp" are used.
                    if (fsi.Extension == ".bmp")
                    {
                        // Image entries set ImagePath and Mvalue but no Member, so their visible
                        // text is null. For example, the first and second matching bitmaps get
                        // codes 6 and 7.
                        members.Add(new MemberValue() { ImagePath = fsi.FullName, Mvalue = m });
                        m = m + 1;
                    }
                }

               
            }

            return members;
        }
     
        /// <summary>
        /// 接收方式
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetChannelList()
        {
            // The automatic option comes first but is coded 13. Channels 1–11 follow with Member,
            // Svalue and Mvalue all equal to the number, and no entry uses 12.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("ScreenCtl_BrightAdjust_Auto", null),Svalue = "13",Mvalue = 13},
    new MemberValue(){ Member = "1",Svalue = "1",Mvalue = 1},
    new MemberValue(){ Member = "2",Svalue = "2",Mvalue = 2},
                    new MemberValue(){ Member = "3",Svalue = "3",Mvalue = 3},
                    new MemberValue(){ Member = "4",Svalue = "4",Mvalue = 4},
                    new MemberValue(){ Member = "5",Svalue = "5",Mvalue = 5},
                    new MemberValue(){ Member = "6",Svalue = "6",Mvalue = 6},
                    new MemberValue(){ Member = "7",Svalue = "7",Mvalue = 7},
                    new MemberValue(){ Member = "8",Svalue = "8",Mvalue = 8},
                    new MemberValue(){ Member = "9",Svalue = "9",Mvalue = 9},
                    new MemberValue(){ Member = "10",Svalue = "10",Mvalue = 10},
                    new MemberValue(){ Member = "11",Svalue = "11",Mvalue = 11},
            };
            return members;
        }
        /// <summary>
        /// 电源
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetApPowerModeType()
        {
            // Two power modes coded 0 and 1, labelled from the ApPowerMode1 and ApPowerMode2
            // resources.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("ApPowerMode1", null),Mvalue = 0},
    new MemberValue(){ Member = Global.ResourceDictionaryManager.GetResource("ApPowerMode2", null),Mvalue = 1},
                    
            };
            return members;
        }
        /// <summary>
        /// 终端日后日志级别
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberValue> GetSysLogLevel()
        {
            // Each label is the level letter plus a localized name in parentheses, such as "W(" +
            // warning text + ")", while Svalue is the bare letter. Stored values stay the single
            // letters V, D, I, W, E, F or S whatever the language, and Mvalue stays 0.
            ObservableCollection<MemberValue> members = new ObservableCollection<MemberValue>()
{
new MemberValue(){ Member = "V("+Global.ResourceDictionaryManager.GetResource("TX_Detailed", null)+")",Svalue = "V"},
    new MemberValue(){ Member = "D("+Global.ResourceDictionaryManager.GetResource("TX_Debugging", null)+")",Svalue = "D"},
    new MemberValue(){ Member = "I("+ Global.ResourceDictionaryManager.GetResource("TX_Info", null) + ")",Svalue = "I"},
                    new MemberValue(){ Member =  "W("+ Global.ResourceDictionaryManager.GetResource("DialogTitle_Warning", null) + ")",Svalue = "W"},
                    new MemberValue(){ Member =  "E("+ Global.ResourceDictionaryManager.GetResource("DialogTitle_Error", null) + ")",Svalue = "E"},
                    new MemberValue(){ Member =  "F("+ Global.ResourceDictionaryManager.GetResource("TX_FatalError", null) + ")",Svalue = "F"},
                    new MemberValue(){ Member = "S("+ Global.ResourceDictionaryManager.GetResource("TX_Silent", null) + ")",Svalue = "S"},

            };
            return members;
        }
    }
}
