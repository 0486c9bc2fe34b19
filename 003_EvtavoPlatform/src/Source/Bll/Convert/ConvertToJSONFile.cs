/*
 * Builds the JSON files of a publish package for a player and reads such files back into editor
 * models. The constructor picks a time-stamped output folder. Each Write method serializes one
 * part into that folder and returns the written path through an out parameter: play solution,
 * relation, schedule constraints, playlists or audio list. WritePlanlist hashes the files named by
 * those paths, so it has to run after them. WritePlaylist turns pixel layouts into percentages and
 * seconds into milliseconds, and changes rich text into segment form; ConverToPlayListData and
 * ConverToPlayListDataV1 undo these steps when a package is read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Evtavo.Platform.Source.JsonModel;
using Newtonsoft.Json;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.JsonModel.RichText;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Documents;
using Evtavo.Platform.Model.JsonModel;
using Newtonsoft.Json.Serialization;
using Evtavo.Platform.Model;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Model.ContractResolver;
using Paragraph = System.Windows.Documents.Paragraph;

namespace Evtavo.Platform.Source.Bll.Convert
{
    /// <summary>
    /// 转化为json文件
    /// </summary>
    public class ConvertToJSONFile
    {
        /// <summary>
        /// Root folder for every file this instance writes. The constructor sets it once and each
        /// Write method reads it. It has no trailing backslash, so names are joined as FolderPath +
        /// "\\" + name.
        /// </summary>
        public string FolderPath;

        /// <summary>
        /// Optional suffix. When it is non-null, every Write method appends it directly to
        /// FolderPath with no separator. For Sn "A" and a folder ending in "Publish\123", files go
        /// into a folder named "123A" beside it, not into a subfolder.
        /// </summary>
        public string Sn
        {
            get;
            set;
        }

        /// <summary>
        /// Derives the folder from the configured path and the current time. The time parts are
        /// joined without zero padding, so hour 1 minute 23 and hour 12 minute 3 both contribute
        /// "123". Only the path string is computed here.
        /// </summary>
        public ConvertToJSONFile()
        {
            FolderPath = string.Format("{0}\\Publish\\{1}{2}{3}{4}{5}{6}", ConfigFileManager.ConfigPath, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // When a folder with that name already exists, the suffixes (1) to (99) are tried in
            // turn and the first free one is taken. If all 99 exist, the loop ends on the (99)
            // name and that name is used.
            if (Directory.Exists(FolderPath))
            {
                string forJSONPath = null;
                for (int i = 1; i < 100; ++i)
                {
                    forJSONPath = string.Format("{0}({1})", FolderPath, i);
                    if (!Directory.Exists(forJSONPath))
                    {
                        break;
                    }
                }
                FolderPath = forJSONPath;
            }
        }

        /// <summary>
        /// 写播放方案json文件
        /// </summary>
        /// <param name="FilePath">json文件路径</param>
        /// <param name="model">播放方案model</param>
        public bool WritePlaySolution(out string FilePath, PlaysolutionData model = null, Model.Data.InterruptData insetData = null)
        {
            // One full-screen layout object is shared by the play-solution item in both the
            // default case and the insert case.
            layout lay = new layout();
            lay.Setxyzwh("0%", "0%", "100%", "100%");

            // The model argument is replaced here, so what gets written depends only on whether
            // insetData is given. The default solution holds one item with Id 1, which is the
            // TaskId that WritePlaySolutionRelation writes for the same case.
            model = new PlaysolutionData
            {
                version = "1.0.0",
                source = new Source.JsonModel.source { platform = 2, type = 1 },
                name = "play_solution",
                uuid = Guid.NewGuid(),
                target = new int[] { -1 },
                picktype = "DEFAULT",
                itemCount = 1,
                items = new List<DesPlaySolution>() { new DesPlaySolution() { Id = 1, Name = "local_net_program_task", ZOrder = 1, layout = lay } }

            };
            // With insert data, the single item is swapped for one that carries the scene
            // background colour. Its Id equals the TaskId that WritePlaySolutionRelation writes
            // when insetData is given, which links the two files.
            if (insetData != null)
            {
                model.items.Clear();
                model.items = new List<DesPlaySolution>() { new DesPlaySolution() { Id = 88888888, Name = "new1", ZOrder = 888, layout = lay,backgroundColor=insetData.SenceBackgroundColor } };
            }
            // The file name is fixed, so a second call on the same instance overwrites the first
            // file.
            if (Sn != null)
            {
                FilePath = FolderPath + Sn + "\\play_solution.json";
            }
            else
            {
                FilePath = FolderPath + "\\play_solution.json";
            }
            var json = iJsonConvert.SerializeObject(model, Newtonsoft.Json.Formatting.Indented);
            // The out path is assigned before the write, so it is set even when
            // FileManager.WriteToFile reports failure.
            return FileManager.WriteToFile(FilePath, json);
        }

        /// <summary>
        /// Builds the relation file that ties the play solution to its schedule constraints and
        /// playlists. The four branches differ only in two ways: the TaskId, which matches the item
        /// Id WritePlaySolution uses for the same insetData case, and whether the relations come
        /// from modelList or from one fixed default entry.
        /// </summary>
        public bool WritePlaySolutionRelation(out string FilePath, List<ScheduleData> modelList = null, List<PlayListData> playlistRelationList = null,Model.Data.InterruptData insetData = null)
        {
            PlaySolutionRelation playSolutionRelation = null;
            if(insetData == null)
            {
                // Without schedules, a single default relation points at schedule_constraint.json
                // and playlist0.json. These are the names WriteConstraints writes for a null model
                // and WritePlaylist writes for a playlist whose Id is 0.
                if (modelList == null)
                {
                    playSolutionRelation = new PlaySolutionRelation
                    {
                        Id = 0,
                        Name = "playSolutionRelation",
                        PlaySolutionSource = "play_solution.json",
                        Relations = new Relation[]
                        {
                        new Relation
                        {
                            TaskId = 1,
                            ScheduleConstraints = new ConstraintsRelation[]
                            {
                                new ConstraintsRelation
                                {
                                ConstraintId = 0,
                                ConstraintSource = "schedule_constraint.json",
                                PlaylistRelations = new List<PlaylistRelation>
                                {
                                new PlaylistRelation{PlaylistId=0,PlaylistSource="playlist0.json" }
                                }
                                }
                            }
                        }
                        }
                    };
                }
                else
                {
                    // Builds one Relation per schedule and one ConstraintsRelation per constraint.
                    // Each constraint lists only the playlists whose uuid appears as a
                    // playlistuuid in that schedule's RelationList: with playlists of Id 0 and 1
                    // and a schedule linked only to the second, the list holds just
                    // playlist1.json. The file names line up with WritePlaylist output only when
                    // these Ids equal the ones WritePlaylist used.
                    playSolutionRelation = new PlaySolutionRelation()
                    {
                        Id = 1,
                        Name = "playSolutionRelation",
                        PlaySolutionSource = "play_solution.json",
                        Relations = modelList == null ? null : modelList.Select((s, index) => new Relation()
                        {
                            TaskId = 1,
                            PlaySolutionSource = "play_solution.json",
                            ScheduleConstraints = s == null ? null : s.Constraints == null ? null : s.Constraints.Select(x => new ConstraintsRelation()
                            {
                                ConstraintId = x.Id,
                                ConstraintSource = "schedule_constraint0.json",
                                PlaylistRelations = playlistRelationList == null ? null : playlistRelationList.Select(y => s.RelationList.FirstOrDefault(yy => yy.playlistuuid == y.uuid) == null ? null : new PlaylistRelation { PlaylistId = y.Id, PlaylistSource = string.Format("playlist{0}.json", y.Id) }).Where(xx=>xx !=null).ToList()
                            }).ToArray()
                        }).ToArray()
                    };
                }
            }
            else
            {
                // The insert case repeats the two branches above with a different TaskId.
                if (modelList == null)
                {
                    playSolutionRelation = new PlaySolutionRelation
                    {
                        Id = 0,
                        Name = "playSolutionRelation",
                        PlaySolutionSource = "play_solution.json",
                        Relations = new Relation[]
                        {
                        new Relation
                        {
                            TaskId = 88888888,
                            ScheduleConstraints = new ConstraintsRelation[]
                            {
                                new ConstraintsRelation
                                {
                                ConstraintId = 0,
                                ConstraintSource = "schedule_constraint.json",
                                PlaylistRelations = new List<PlaylistRelation>
                                {
                                new PlaylistRelation{PlaylistId=0,PlaylistSource="playlist0.json" }
                                }
                                }
                            }
                        }
                        }
                    };
                }
                else
                {
                    playSolutionRelation = new PlaySolutionRelation()
                    {
                        Id = 1,
                        Name = "playSolutionRelation",
                        PlaySolutionSource = "play_solution.json",
                        Relations = modelList == null ? null : modelList.Select((s, index) => new Relation()
                        {
                            TaskId = 88888888,
                            PlaySolutionSource = "play_solution.json",
                            ScheduleConstraints = s == null ? null : s.Constraints == null ? null : s.Constraints.Select(x => new ConstraintsRelation()
                            {
                                ConstraintId = x.Id,
                                ConstraintSource = "schedule_constraint0.json",
                                PlaylistRelations = playlistRelationList == null ? null : playlistRelationList.Select(y => s.RelationList.FirstOrDefault(yy => yy.playlistuuid == y.uuid) == null ? null : new PlaylistRelation { PlaylistId = y.Id, PlaylistSource = string.Format("playlist{0}.json", y.Id) }).Where(xx => xx != null).ToList()
                            }).ToArray()
                        }).ToArray()
                    };
                }
            }

            // The same fixed name is used in every branch, so the relation always refers to
            // play_solution.json in the same folder.
            if (Sn != null)
            {
                FilePath = FolderPath + Sn + "\\playSolutionRelation.json";
            }
            else
            {
                FilePath = FolderPath + "\\playSolutionRelation.json";
            }
            var json = iJsonConvert.SerializeObject(playSolutionRelation, Newtonsoft.Json.Formatting.Indented);
            return FileManager.WriteToFile(FilePath, json);
        }

        /// <summary>
        /// 输出constraints
        /// </summary>
        /// <param name="FilePath">待输出的文件名</param>
        /// <param name="model">待输出的constraints</param>
        public bool WriteConstraints(out List<string> FilePath, List<ScheduleData> model)
        {
            var result = true;
            FilePath = new List<string>();
            foreach (var item in model)
            {
                string path;
                result = WriteConstraints(out path, item);
                if (result == false) break;
                FilePath.Add(path);
            }
            return result;
        }

        /// <summary>
        /// Formats a local time as the player's timestamp text. The year is unpadded, the other
        /// fields get two digits, and the literal text "Z+08:00" is appended, so 7:05:09 produces
        /// "T07:05:09Z+08:00" after the date part. The DateTime's Kind is not consulted.
        /// </summary>
        private string ConvertDateTimeToTPlayer(DateTime someTime)
        {
            return string.Format("{0}-{1}-{2}T{3}:{4}:{5}Z+08:00", someTime.Year, someTime.Month.ToString().PadLeft(2, '0'),
                someTime.Day.ToString().PadLeft(2, '0'), someTime.Hour.ToString().PadLeft(2, '0'), someTime.Minute.ToString().PadLeft(2, '0'), someTime.Second.ToString().PadLeft(2, '0'));
        }
        /// <summary>
        /// 输出constraints
        /// </summary>
        /// <param name="FilePath">待输出的文件名</param>
        /// <param name="model">待输出的constraints</param>
        public bool WriteConstraints(out string FilePath, ScheduleData model = null, Model.Data.InterruptData insetData = null)
        {
            ScheduleConstraints data = null;
            if (model == null)
            {
                data = new ScheduleConstraints
                {
                    Id = 0,
                    Name = "schedule_constraint",
                    Constraints = new List<constraints>() { new constraints
                    {
                        id=0,
                        priority=1000,
                        name = "schedule_item",
                        startTime = "1970-01-01T00:00:00Z+08:00",
                        endTime = "4012-01-01T23:59:59Z+08:00",
                        cron = new List<string>() {"0 0 0 ? * 1,2,3,4,5,6,7"}
                    }}
                };
                // The list is cleared first and each case assigns a new one, so an unmatched
                // SpotsType leaves the constraint list empty in the written file.
                if (insetData != null)
                {
                    data.Constraints.Clear();
                    DateTime sT = DateTime.MinValue;
                    DateTime eT = DateTime.MinValue;
                    // PlayTime is a count of seconds; the int cast drops any fraction.
                    TimeSpan span = new TimeSpan(0, 0, (int)insetData.PlayTime);
                    switch (insetData.SpotsType)
                    {
                        case SpotsType.forever:
                            data.Constraints = new List<constraints>() { new constraints
                            {
                                id=0,
                                priority=1000,
                                name = "schedule_item",
                                startTime = "1970-01-01T00:00:00Z+08:00",
                                endTime = "4012-01-01T23:59:59Z+08:00",
                                cron = new List<string>() {"0 0 0 ? * 1,2,3,4,5,6,7"}
                            }};//永久
                            break;
                        // StarTime is a count of seconds from midnight, placed on today's date.
                        // The TimeSpan's Days part is discarded, so 3600 gives 01:00:00 and 90000
                        // (one day and one hour) also gives 01:00:00. With PlayTime 90 the end is
                        // 01:01:30. A late start plus a long span moves the end into the next day.
                        case SpotsType.specifyTime:
                            TimeSpan st = new TimeSpan(0, 0, (int)insetData.StarTime);
                            sT = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, st.Hours, st.Minutes, st.Seconds);
                            eT = sT + span;//设置一段时间
                            data.Constraints = new List<constraints>() {new constraints
                            {
                                id=0,
                                priority=1000,
                                name = "schedule_item",
                                startTime = ConvertDateTimeToTPlayer(sT),
                                endTime = ConvertDateTimeToTPlayer(eT) ,
                                cron = new List<string>() {"0 0 0 ? * 1,2,3,4,5,6,7"}
                            }}; break;
                        // Insert spots get the same open-ended window and cron list as the forever
                        // case.
                        case SpotsType.insetSpots:
                            data.Constraints = new List<constraints>() { new constraints
                            {
                                id=0,
                                priority=1000,
                                name = "schedule_item",
                                startTime = "1970-01-01T00:00:00Z+08:00",
                                endTime = "4012-01-01T23:59:59Z+08:00",
                                cron = new List<string>() {"0 0 0 ? * 1,2,3,4,5,6,7"}
                            }};//插播则永久
                            break;
                    }
                }
            }
            else
            {
                // Id comes from the schedule. Each cron list goes through ToList into a new List;
                // the other constraint fields are assigned one by one.
                data = new ScheduleConstraints
                {
                    Id = model.Id,
                    Name = "schedule_constraint0",
                    Constraints = model == null ? null : model.Constraints.Select(x => new constraints()
                    {
                        cron = x.cron == null ? null : x.cron.ToList(),
                        endTime = x.endTime,
                        id = x.Id,
                        name = x.name,
                        priority = x.priority,
                        startTime = x.startTime
                    }).ToList()
                };
            }
            // data.Name doubles as the file name. This is how schedule_constraint.json and
            // schedule_constraint0.json match the sources named in WritePlaySolutionRelation.
            if (Sn != null)
            {
                FilePath = FolderPath + Sn + "\\" + data.Name + ".json";
            }
            else
            {
                FilePath = FolderPath + "\\" + data.Name + ".json";
            }
            var json = iJsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
            return FileManager.WriteToFile(FilePath, json);
        }

        /// <summary>
        /// 输出playlist
        /// </summary>
        /// <param name="FilePath">文件输出路径地址及文件名</param>
        /// <param name="ideList">输出的文件路径与playlist的对应关系</param>
        /// <returns>是否全部输出成功</returns>
        public bool WritePlaylist(out List<string> FilePath, out Dictionary<string, PlayListData> ideList, List<PlayListData> playListData)
        {
            ideList = new Dictionary<string, PlayListData>();
            var FilePath2 = new List<string>();
            var result = true;
            foreach (var item in playListData)
            {
                string filePath = null;
                item.Id = playListData.IndexOf(item);
                if (WritePlaylist(out filePath, item) == false)
                {
                    result = false;
                    break;
                }
                FilePath2.Add(filePath);
                ideList.Add(filePath, item);
            }
            FilePath = FilePath2;
            return result;
        }

        /// <summary>
        /// Works like the overload above but keeps no path map. Ids come from a running counter 0,
        /// 1, 2, and isExport is passed through so exported containers keep their pixel
        /// ExportLayout.
        /// </summary>
        public bool WritePlaylist(out List<string> FilePath, List<PlayListData> playListData, bool isExport = false)
        {
            var FilePath2 = new List<string>();
            var result = true;
            int i = 0;
            foreach (var item in playListData)
            {
                string filePath = null;
                item.Id = i++;
                if (WritePlaylist(out filePath, item, isExport) == false)
                {
                    result = false;
                    break;
                }
                FilePath2.Add(filePath);
            }
            FilePath = FilePath2;
            return result;
        }

        /// <summary>
        /// 输出playlist
        /// </summary>
        /// <param name="FilePath">文件输出路径地址及文件名</param>
        /// <returns>是否输出成功</returns>
        public bool WritePlaylist(out string FilePath, PlayListData playListData, bool isExport = false, bool isUDiskPlay = false)
        {
            // The path is built from playListData.Id, so callers must set Id first, as both list
            // overloads do.
            if (Sn != null)
            {
                FilePath = string.Format("{0}{1}\\playlist{2}.json", FolderPath, Sn, playListData.Id);
            }
            else
            {
                FilePath = string.Format("{0}\\playlist{1}.json", FolderPath, playListData.Id);
            }
            if (playListData == null)
            {
                return false;
            }

            // ProgramModel 1 marks a long-screen program. It later decides whether fold sizes are
            // multiplied by the fold count and how container coordinates are split into screens.
            bool IslongScreenProgram = playListData.ProgramModel == 1;
            var jsonData = iJsonConvert.SerializeObject(playListData, Newtonsoft.Json.Formatting.Indented);
            bool IsLongScreen = false;
            // The conversion works on obj, a copy made by serializing and deserializing the input.
            // Width and height are then copied back by hand, and Id is copied further down, so
            // those fields keep the input's values.
            PlayListData obj = iJsonConvert.DeserializeObject<PlayListData>(jsonData);
            obj.height = playListData.height;
            obj.width = playListData.width;
            // Each probe has its own try block, so an exception leaves tempFM null or IsLongScreen
            // false, and the playlist is converted on the normal-screen path.
            Model.JsonModel.FoldModel tempFM = null;
            try
            {
                // Besides finding the fold, this overwrites the fold's FoldWidth and FoldHeight
                // with the playlist's pixel size.
                tempFM = getLongScreenFoldModel(obj);
            }
            catch (Exception) { }

            try
            {

                IsLongScreen = IsLongScreenProgram(obj);
            }
            catch (Exception) { }


            obj.Id = playListData.Id;

            // Id blocks are formed from the decimal text of Id+1 and Id+2 followed by five zeros.
            // Id 0 starts widget Ids at 100000 and container Ids at 200000; Id 3 starts them at
            // 400000 and 500000. Both counters are passed by ref to the helpers, so each widget
            // and each container takes the next number from its block.
            int range = System.Convert.ToInt32((playListData.Id + 1).ToString() + "00000");
            int range2 = System.Convert.ToInt32((playListData.Id + 2).ToString() + "00000");
            int SceneIndex = 0;

            // Excel office widgets that have fixed rows are collected here across all scenes.
            // ConvertOffice splits each one into a header-picture container and a picture-group
            // container. The container's zOrder is copied onto the widget first, so both new
            // containers take it. Export skips this step and leaves office widgets as they are.
            List<WidgetContainerData> officeWf = new List<WidgetContainerData>();
            //脚本控件 用轮播解析文档
            foreach (SceneData item in obj.sceneItems)
            {

                //单页面中的wifiget
                foreach (var ff in item.page.widgetContainers)
                {

                    foreach (var wm in ff.contents.Widgets)
                    {
                        if (wm.type == "OfficeControl" && !isExport)
                        {
                            OfficeData office = new OfficeData();
                            if (!(wm.metadata is OfficeData))
                            {
                                office = iJsonConvert.DeserializeObject<OfficeData>(wm.metadata.ToString());
                            }
                            else
                            {
                                office = (OfficeData)wm.metadata;
                            }
                            if (office.FixedRows > 0 && office.OfficeType == OfficeDataType.Excel)
                            {
                                wm.zOrder = ff.zOrder;
                                foreach (WidgetContainerData officeItem in ConvertOffice(wm, obj.width, obj.height, IsLongScreen, tempFM, isExport, ref range2, ref range))
                                {
                                    officeWf.Add(officeItem);
                                }
                                continue;


                            }
                        }
                    }
                }

            }
            //页面布局转换
            foreach (SceneData item in obj.sceneItems)
            {
                // If any office containers were produced, each scene's containers are replaced by
                // the whole collected set. The percent conversion further down is then skipped for
                // them, because ConvertOffice has already produced percent layouts.
                if (officeWf.Count > 0)
                {
                    item.page.widgetContainers.Clear();
                    foreach (var s in officeWf)
                    {
                        item.page.widgetContainers.Add(s);
                    }
                }
                // Scenes are renumbered 0, 1, 2 in order and each page shares its scene's Id.
                // Background, music, rule and type get fixed player values.
                item.Id = SceneIndex++;
                item.page.Id = item.Id;
                item.enable = true;
                item.backgroundColor = "#00000000";
                item.backgroundDrawable = "";
                item.backgroundMusic = "";
                item.rules = "TIMES";
                item.type = "PAGE";
                // Durations are seconds in the editor and milliseconds in the file, so 15 becomes
                // 15000. A missing or zero repeat count becomes 1.
                if (item.duration > 0)
                {
                    item.duration *= 1000;
                }
                if (item.repeatCount == 0 || item.repeatCount == null)
                {
                    item.repeatCount = 1;
                }
                var wc = new List<WidgetContainerData>();
                // On a long screen, page widgets that straddle a fold boundary get a Fold model
                // describing their pieces. This has to run before those widgets are wrapped into
                // containers further down, so the Fold travels with the widget.
                if (IsLongScreen)//长屏逻辑
                {
                    foreach (WidgetData widget in item.page.widgets)
                    {
                        if (IsCrossLine(tempFM, widget))
                        {
                            ConvertToFoldWidget(tempFM, widget);//widget.fold 模型赋值
                        }
                    }
                }


                foreach (WidgetContainerData wg in item.page.widgetContainers)
                {
                    // oldLayout is the same object as wg.layout. For long screens it therefore
                    // holds the folded pixel coordinates that LayoutConvert writes into it, and
                    // those are put back on the container at the end of this loop for the fold
                    // pass below.
                    layout oldLayout = wg.layout;
                    layout tempLayout = new layout();
                    tempLayout.screenWidth = obj.width;//专门为长屏增加的内部信息  播放要用
                    tempLayout.screenHeight = obj.height;

                    if (officeWf.Count == 0)
                    {
                        if (!IsLongScreen)
                        {
                            // Converts pixels to a percentage of the playlist size: x 480 on a
                            // width of 1920 gives "25%". Results are not rounded, so uneven ratios
                            // produce long decimal strings.
                            tempLayout.Setxyzwh(string.Format("{0}%", CustomConvert.ToDouble(wg.layout.x) / obj.width * 100), string.Format("{0}%", CustomConvert.ToDouble(wg.layout.y) / obj.height * 100), string.Format("{0}%", CustomConvert.ToDouble(wg.layout.width) / obj.width * 100), string.Format("{0}%", CustomConvert.ToDouble(wg.layout.height) / obj.height * 100));

                        }
                        else
                        {


                            // The position on the long canvas is first mapped onto the folded
                            // screen in place, then turned into percentages in the same way.
                            LayoutConvert(tempFM, wg.layout);
                            
                            tempLayout.Setxyzwh(string.Format("{0}%", CustomConvert.ToDouble(wg.layout.x) / obj.width * 100), string.Format("{0}%", CustomConvert.ToDouble(wg.layout.y) / obj.height * 100), string.Format("{0}%", CustomConvert.ToDouble(wg.layout.width) / obj.width * 100), string.Format("{0}%", CustomConvert.ToDouble(wg.layout.height) / obj.height * 100));

                        }
                    }
                    else
                    {
                        tempLayout = wg.layout;
                    }
                    // The original style is saved in StyleForExpress before a picture border
                    // overwrites Style.
                    if (wg.border != null)
                        wg.border.StyleForExpress = wg.border.Style;
                    // Styles above 5 use an image file. When the file exists, the border switches
                    // to style 102, keeps the local path in OriginalBorderSource and names the
                    // file by its MD5 plus the original extension. A missing file leaves the
                    // border unchanged.
                    if (wg.border?.Style > 5)//图片边框
                    {
                        if (File.Exists(wg.border.BorderSource))
                        {
                            string fileName = Path.GetFileName(wg.border.BorderSource);

                            string path = wg.border.BorderSource;
                            string md = FileManager.GetMD5WithFilePath(wg.border.BorderSource);

                            wg.border.Style = 102;
                            wg.border.OriginalBorderSource = path;
                            wg.border.BorderSource = md + Path.GetExtension(wg.border.BorderSource);

                        }
                    }


                    // Container Ids continue from range2. Name, zOrder, audio group, border and
                    // type come from the editor container, and pickPolicy is fixed to ORDER.
                    WidgetContainerData wcData = new WidgetContainerData
                    {
                        Id = range2++,
                        pickPolicy = "ORDER",
                        name = wg.name,
                        layout = tempLayout,
                        enable = true,
                        zOrder =wg.zOrder,
                        audioGroup = wg.audioGroup,
                        border = wg.border,
                        WCtype = wg.WCtype,
                    };

                    // wcExportData is the same object as wcData. On export, its ExportLayout
                    // receives the unconverted pixel values, which ConverToPlayListData later
                    // prefers over the percent layout. Otherwise ExportLayout is set to null, and
                    // the serializer settings below leave it out of the file.
                    WidgetContainerData wcExportData = wcData;
                    if (isExport)
                    {
                        wcExportData.ExportLayout.Setxyzwh(string.Format("{0}", CustomConvert.ToDouble(wg.layout.x)), string.Format("{0}", CustomConvert.ToDouble(wg.layout.y)), string.Format("{0}", CustomConvert.ToDouble(wg.layout.width)), string.Format("{0}", CustomConvert.ToDouble(wg.layout.height)));
                    }
                    else
                    {
                        wcExportData.ExportLayout = null;
                    }


                    foreach (WidgetData widget in wg.contents.Widgets)
                    {

                        // Widget Ids continue from range, independently of the container counter.
                        widget.Id = range++;
                        if (widget.backgroundColor == null)
                        {
                            widget.backgroundColor = "#00000000";
                        }
                        widget.enable = true;
                        widget.backgroundDrawable = "";
                        widget.backgroundMusic = "";
                        widget.displayRatio = "FULL";
                            // For video, the duration is read from the file rather than scaled.
                            // The second out value of TrpGetVideoInfo is parsed as a TimeSpan; if
                            // parsing fails it stays zero and the duration becomes 0. For
                            // 00:01:05.250, 65 whole seconds plus 250 ms give 65250. Other types
                            // are converted from seconds to milliseconds.
                            if (widget.duration > 0)
                            {
                                if (widget.type == "VIDEO")
                                {
                                    TimeSpan timeSpan = new TimeSpan();
                                    string timeSpan1, timeSpan3, timeSpan4, timeSpan2;
                                    Boolean timeSpan5;
                                    Helper.ThriftHelper.FFmpegHelper.TrpGetVideoInfo(widget.originalDataSource, out timeSpan2, out timeSpan1, out timeSpan3, out timeSpan4, out timeSpan5);
                                    if (TimeSpan.TryParse(timeSpan2, out timeSpan))
                                    {

                                    }
                                    long seconds = (long)timeSpan.TotalSeconds;
                                    long milliseconds = (long)timeSpan.Milliseconds;
                                    widget.duration = seconds * 1000 + milliseconds;
                                }
                                else
                                {
                                    widget.duration = widget.duration * 1000;
                                }
                            }
                        //媒体布局与容器保持一致
                        widget.layout = new layout();
                        widget.layout.Setxyzwh("0%", "0%", "100%", "100%");
                        widget.border = new Border() { Name = "border", BorderThickness = "0px,0px,0px,0px", CornerRadius = "2%", BackgroundColor = "#FF000000", Effects = new ScrollEffect() { MoveType = MoveType.MARQUEE_LEFT, Speed = 3 }, Style = 0 };
                        widget.outAnimation = new outAnimation { type = 0, duration = 1000 };
                        widget.constraints = new List<constraints>()
                        {
                            new constraints()
                            {
                                startTime="1970-01-01T00:00:00Z+8:00",
                                endTime="4012-01-01T23:59:59Z+8:00",
                                cron=new List<string>() {"0 0 0 ? * 1,2,3,4,5,6,7"}
                            }
                        };
                        // Metadata is taken from the widget with the same uuid in the caller's
                        // playListData; with several matches the last one wins. ConvertMetadata
                        // then converts it. The scene thumbpath is cleared whenever a widget with
                        // metadata is present.
                        if (widget.metadata != null)
                        {
                            foreach (var kk in playListData.sceneItems)
                            {
                                foreach (var nn in kk.page.widgets)
                                {
                                    if (nn.uuid == widget.uuid)
                                    {
                                        widget.metadata = nn.metadata;
                                    }
                                }
                            }
                            widget.metadata = ConvertMetadata(widget);
                            item.thumbpath = null;
                        }
                        // A container that has a Fold passes it to each of its widgets and drops
                        // its own border.
                        if (wg.Fold != null)
                        {
                            widget.Fold = wg.Fold;
                            wcData.border = null;
                        }
                        wcData.contents.Widgets.Add(widget);

                    }
                    if (IsLongScreen)
                        wcData.layout = oldLayout;

                    wc.Add(wcData);
                }
                // The converted containers replace the scene's originals and are marked PCType 1.
                // ConverToPlayListData reads them back as multi-widget containers because of this
                // mark.
                if (wc.Count > 0)
                {
                    item.page.widgetContainers.Clear();
                    foreach (var item2 in wc)
                    {
                        item2.PCType = 1;
                        item.page.widgetContainers.Add(item2);
                    }
                }

                // Each loose page widget gets its own container through
                // ConvertWidgetContainerData, which marks it PCType 0. The exception is Excel
                // office widgets with fixed rows: ConvertOffice splits them, and the rest of this
                // loop body is skipped.
                for (int i = 0; i < item.page.widgets.Count; ++i)//2017 03 28 转化富文本对象
                {
                    WidgetData widget = item.page.widgets[i];
                    layout oldLayout = widget.layout;
                    if (widget.type == "OfficeControl" && !isExport)
                    {
                        OfficeData office = new OfficeData();
                        if (!(widget.metadata is OfficeData))
                        {
                            office = iJsonConvert.DeserializeObject<OfficeData>(widget.metadata.ToString());
                        }
                        else
                        {
                            office = (OfficeData)widget.metadata;
                        }
                        if (office.FixedRows > 0 && office.OfficeType == OfficeDataType.Excel)
                        {
                            foreach (WidgetContainerData officeItem in ConvertOffice(widget, obj.width, obj.height, IsLongScreen, tempFM, isExport, ref range2, ref range))
                            {
                                item.page.widgetContainers.Add(officeItem);
                            }
                            continue;


                        }
                    }
                    

                    // ConvertWidgetContainerData gives the widget a new full-size layout object.
                    // oldLayout therefore still holds the pixel layout that long screens put back
                    // on the container.
                    WidgetContainerData wcData = ConvertWidgetContainerData(widget, obj.width, obj.height, IsLongScreen, tempFM, isExport, ref range2, ref range);

                    if (widget.metadata != null)
                    {
                        // Office, table and video widgets keep their local source path; any other
                        // widget that has metadata loses it.
                        switch (widget.type)
                        {
                            case "OfficeControl":
                            case "TABLE": break;
                            case "VIDEO": break;
                            default:
                                widget.originalDataSource = null;
                                break;
                        }

                        foreach (var k in playListData.sceneItems)
                        {
                            foreach (var n in k.page.widgets)
                            {
                                if (n.uuid == widget.uuid)
                                {
                                    widget.metadata = n.metadata;
                                }
                            }
                        }
                        widget.metadata = ConvertMetadata(widget);
                        item.thumbpath = null;
                    }
                    if (IsLongScreen)
                        wcData.layout = oldLayout;
                    item.page.widgetContainers.Add(wcData);
                }
                // A scene without constraints gets one running from midnight today to the fixed
                // far end, with the same cron list used everywhere else. CorrectConstraints then
                // adjusts it like any other.
                if (item.constraints == null)
                {
                    item.constraints = new List<constraints>()
                    {
                        new constraints()
                        {
                            startTime=Helper.DateTimeHelper.GetDateTime(DateTime.Now.ToString("yyyy-MM-dd") ,"00:00:00"),
                            endTime="4012-01-01T23:59:59Z+08:00",
                            cron=new List<string>() {"0 0 0 ? * 1,2,3,4,5,6,7"}
                        }
                    };
                }
                // CorrectConstraints needs at least one constraint, so it runs after the default
                // above. Page widgets are cleared afterwards because each of them now sits inside
                // a container.
                CorrectConstraints(item.constraints);
                item.page.widgets.Clear();

                // Long-screen pass. Each container gets a Fold model whose source rectangle is its
                // pixel layout, and its layout is then recomputed as a percentage of the folded
                // screen. The single NewFold instance goes to every widget in the container that
                // has no Fold of its own, so the assignments below change all of those widgets
                // together.
                if (IsLongScreen)
                {
                    foreach (WidgetContainerData foldContainers in item.page.widgetContainers)
                    {
                        bool HasLayoutItems = false;
                        FoldModel NewFold = new FoldModel();
                        NewFold.FoldWidth = (int)obj.width;
                        NewFold.FoldHeight = (int)obj.height;
                        SourceRect rf = new SourceRect();
                        rf.StartX = System.Convert.ToInt32(foldContainers.layout.x);
                        rf.StartY = System.Convert.ToInt32(foldContainers.layout.y);
                        rf.Width = System.Convert.ToInt32(foldContainers.layout.width);
                        rf.Height = System.Convert.ToInt32(foldContainers.layout.height);
                        NewFold.SourceRect = rf;
                        NewFold.Enable = true;
                        foreach (var wNumber in foldContainers.contents.Widgets)
                        {
                            if (wNumber.Fold == null)
                            {
                                wNumber.Fold = NewFold;
                            }
                            wNumber.Fold.SourceRect = rf;
                            wNumber.Fold.FoldWidth = tempFM?.FoldWidth ?? 0;
                            wNumber.Fold.FoldHeight = tempFM?.FoldHeight ?? 0;
                            // For a long-screen program with more than one fold, the fold size is
                            // reshaped along the orientation. A 1920×1080 fold with Count 2 and
                            // horizontal orientation becomes 3840×540; vertical orientation does
                            // the reverse.
                            if (tempFM.Count > 1 & IslongScreenProgram)
                            {
                                if (tempFM.Orientation == "HORIZONTAL")
                                {
                                    wNumber.Fold.FoldWidth = (tempFM?.FoldWidth ?? 0) * tempFM.Count;
                                    wNumber.Fold.FoldHeight = (tempFM?.FoldHeight ?? 0) / tempFM.Count;

                                }
                                else
                                {
                                    wNumber.Fold.FoldWidth = (tempFM?.FoldWidth ?? 0) / tempFM.Count;
                                    wNumber.Fold.FoldHeight = (tempFM?.FoldHeight ?? 0) * tempFM.Count;

                                }
                            }
                            if (wNumber.Fold.LayoutItems.Count != 0)
                            {
                                HasLayoutItems = true;
                            }
                            // Unless the playlist is super wide or isUDiskPlay is set, a widget
                            // whose fold has no layout items loses its fold.
                            if (!playListData.IsSuperWideScreen && wNumber.Fold.LayoutItems.Count == 0 && !isUDiskPlay)
                            {
                                wNumber.Fold = null;
                            }
                        }
                        // Super-wide playlists, containers with any fold layout items, and
                        // isUDiskPlay on a program that is not long-screen fill the whole screen.
                        if (playListData.IsSuperWideScreen || HasLayoutItems || (isUDiskPlay && !IslongScreenProgram))
                        {
                            foldContainers.layout.Setxyzwh("0%", "0%", "100%", "100%");

                        }
                        else
                        {
                            // With one fold, x / RealWidth is split at its decimal point. The
                            // whole part counts screen widths passed and moves y down by that many
                            // playlist heights; the fraction becomes x. For x 2500 and RealWidth
                            // 1000, the value 2.5 gives x 50% and y shifted by 2 × height before
                            // dividing by RealHeight. Invariant culture keeps the separator a dot.
                            if (tempFM.Count == 1)
                            {
                                double realHeight = 0;
                                string[] split4 = (CustomConvert.ToDouble(foldContainers.layout.x) / tempFM.RealWidth).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                if (split4.Length > 1)
                                {
                                    realHeight = CustomConvert.ToDouble(split4[0]);
                                    split4[0] = "0." + split4[1];
                                }
                                double ScreenX = CustomConvert.ToDouble(split4[0]);
                                foldContainers.layout.Setxyzwh(string.Format("{0}%", ScreenX * 100), string.Format("{0}%", (CustomConvert.ToDouble(foldContainers.layout.y) + realHeight * obj.height) / tempFM.RealHeight * 100), string.Format("{0}%", CustomConvert.ToDouble(foldContainers.layout.width) / tempFM.RealWidth * 100), string.Format("{0}%", CustomConvert.ToDouble(foldContainers.layout.height) / tempFM.RealHeight * 100));

                            }
                            else
                            {
                                // With several folds, TempSwidth and TempSheight give the screen
                                // size; for programs that are not long-screen, the playlist size
                                // is first reshaped by Count. The coordinate along the orientation
                                // is cut into whole screens. Horizontally, with TempSwidth 1000
                                // and x 2300, Tempcount is 2, x becomes 300, and y moves down by 2
                                // × (TempSheight / Count). All four values then become percentages
                                // of that screen size.
                                double TempRealScreenX = 0;
                                double TempRealScreenY = 0;
                                int Tempcount = 0;
                                int TempSwidth = (int)obj.width;
                                int TempSheight = (int)obj.height;
                                if (!IslongScreenProgram)
                                {
                                    if (tempFM.Orientation == "HORIZONTAL")
                                    {
                                        TempSwidth = TempSwidth / tempFM.Count;
                                        TempSheight = TempSheight * tempFM.Count;
                                    }
                                    else
                                    {
                                        TempSwidth = TempSwidth * tempFM.Count;
                                        TempSheight = TempSheight / tempFM.Count;
                                    }
                                }
                                if (tempFM.Orientation == "HORIZONTAL")
                                {
                                    Tempcount = int.Parse(foldContainers.layout.x) / TempSwidth;
                                    TempRealScreenX = CustomConvert.ToDouble(foldContainers.layout.x) - Tempcount * TempSwidth;
                                    TempRealScreenY = (Tempcount * (TempSheight / tempFM.Count) + CustomConvert.ToDouble(foldContainers.layout.y)) ;

                                }
                                else
                                {
                                    Tempcount = int.Parse(foldContainers.layout.y) / TempSheight;
                                    TempRealScreenX = Tempcount * (TempSwidth / tempFM.Count) + CustomConvert.ToDouble(foldContainers.layout.x);
                                    TempRealScreenY = CustomConvert.ToDouble(foldContainers.layout.y) - Tempcount * TempSheight;
                                }
                                foldContainers.layout.Setxyzwh(string.Format("{0}%", TempRealScreenX / TempSwidth * 100), string.Format("{0}%", TempRealScreenY / TempSheight * 100), string.Format("{0}%", CustomConvert.ToDouble(foldContainers.layout.width) / TempSwidth * 100), string.Format("{0}%", CustomConvert.ToDouble(foldContainers.layout.height) / TempSheight * 100));
                            }
                        }
                        // After fold placement, the container's border is dropped.
                        foldContainers.border = null;
                    }
                }
            }

            // Null values are left out of the file, so ExportLayout, isNotForever and other fields
            // set to null do not appear. PublishContractResolver decides which members are
            // serialized.
            JsonSerializerSettings jsonSerializer = new JsonSerializerSettings();
            jsonSerializer.NullValueHandling = NullValueHandling.Ignore;
            jsonSerializer.ContractResolver = new PublishContractResolver();
            foreach (SceneData item in obj.sceneItems)//转换时间
            {
                foreach (var j in item.page.widgets)
                {
                    if (j.type == "ARCH_TEXT")
                    {
                        if (j.metadata is RichTextInfo)
                        {
                            if ((j.metadata as RichTextInfo).Content != null)
                            {
                                if ((j.metadata as RichTextInfo).Content.backgroundMusic != null)
                                {
                                    (j.metadata as RichTextInfo).Content.backgroundMusic.duration = (j.metadata as RichTextInfo).Content.backgroundMusic.duration * 1000;
                                }
                            }
                        }
                    }
                }
                // Rich-text background music durations are converted from seconds to milliseconds.
                // This is the last change made before serializing.
                foreach (var wc in item.page.widgetContainers)
                {
                    foreach (var wd in wc.contents.Widgets)
                    {
                        if (wd.type == "ARCH_TEXT")
                        {
                            if (wd.metadata is RichTextInfo)
                            {
                                if ((wd.metadata as RichTextInfo).Content != null)
                                {
                                    if ((wd.metadata as RichTextInfo).Content.backgroundMusic != null)
                                    {
                                        (wd.metadata as RichTextInfo).Content.backgroundMusic.duration = (wd.metadata as RichTextInfo).Content.backgroundMusic.duration * 1000;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Newtonsoft is called directly here so that the settings above take effect.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(obj, Newtonsoft.Json.Formatting.Indented, jsonSerializer);
            return FileManager.WriteToFile(FilePath, json);

        }

        /// <summary>
        /// Wraps one widget in its own container (PCType 0). The widget takes the next Id from
        /// WidgetIndex and the container takes the next from WidgetContainerIndex; both are
        /// advanced for the caller through ref. The container receives the percent position. The
        /// widget is then reset to fill it with a fixed border, animation and constraint, and its
        /// durations are converted to milliseconds as in WritePlaylist.
        /// </summary>
        private WidgetContainerData ConvertWidgetContainerData(WidgetData item, double width, double height, bool isLongScreen, Model.JsonModel.FoldModel tempFM, bool isExport, ref int WidgetContainerIndex, ref int WidgetIndex)
        {
            item.Id = WidgetIndex++;
            layout tempLayout = new layout();
            tempLayout.screenWidth = width;
            tempLayout.screenHeight = height;
            // On long screens, a widget that crosses a fold boundary fills the whole screen. Other
            // widgets are folded: horizontally, x is taken modulo width, and each whole width
            // passed moves y down by height / Count. With width 1000, height 600, Count 2, x 1300
            // and y 100, x becomes 30% and y becomes (100 + 300) / 600, about 66.67%. The vertical
            // case swaps the roles of x and y.
            if (isLongScreen)
            {
                if (IsCrossLine(tempFM, item))
                {
                    tempLayout.Setxyzwh(string.Format("{0}%", 0), string.Format("{0}%", 0), string.Format("{0}%", 100), string.Format("{0}%", 100));
                }
                else
                {
                    if (tempFM.Orientation == "HORIZONTAL")
                    {
                        double tempX = CustomConvert.ToDouble(item.layout.x) % width;
                        int tempCount = (int)(CustomConvert.ToDouble(item.layout.x) / width);
                        tempLayout.Setxyzwh(string.Format("{0}%", tempX / width * 100), string.Format("{0}%", (CustomConvert.ToDouble(item.layout.y) + height / tempFM.Count * tempCount) / height * 100), string.Format("{0}%", CustomConvert.ToDouble(item.layout.width) / width * 100), string.Format("{0}%", CustomConvert.ToDouble(item.layout.height) / height * 100));
                    }
                    else
                    {
                        double tempY = CustomConvert.ToDouble(item.layout.y) % height;
                        int tempCount = (int)(CustomConvert.ToDouble(item.layout.y) / height);
                        tempLayout.Setxyzwh(string.Format("{0}% ", (CustomConvert.ToDouble(item.layout.x) + width / tempFM.Count * tempCount) / width * 100), string.Format("{0}%", tempY / height * 100), string.Format("{0}%", CustomConvert.ToDouble(item.layout.width) / width * 100), string.Format("{0}%", CustomConvert.ToDouble(item.layout.height) / height * 100));
                    }
                }
            }
            else
            {
                tempLayout.Setxyzwh(string.Format("{0}%", CustomConvert.ToDouble(item.layout.x) / width * 100), string.Format("{0}%", CustomConvert.ToDouble(item.layout.y) / height * 100), string.Format("{0}%", CustomConvert.ToDouble(item.layout.width) / width * 100), string.Format("{0}%", CustomConvert.ToDouble(item.layout.height) / height * 100));
            }
            WidgetContainerData wcData = new WidgetContainerData
            {
                Id = WidgetContainerIndex++,
                PCType = 0,
                pickPolicy = "ORDER",
                name = item.name,
                layout = tempLayout,
                enable = true,
                zOrder = (int)item.zOrder,
                contents = new contents { Widgets = new System.Collections.ObjectModel.ObservableCollection<WidgetData>() { item } },
                audioGroup = item.AudioGroup

            };
            // As in WritePlaylist, ExportLayout holds raw pixel values on export and is null
            // otherwise.
            WidgetContainerData wcExportData = wcData;
            if (isExport)
            {
                wcExportData.ExportLayout.Setxyzwh(string.Format("{0}", CustomConvert.ToDouble(item.layout.x)), string.Format("{0}", CustomConvert.ToDouble(item.layout.y)), string.Format("{0}", CustomConvert.ToDouble(item.layout.width)), string.Format("{0}", CustomConvert.ToDouble(item.layout.height)));
            }
            else
            {
                wcExportData.ExportLayout = null;
            }
            // The aspect-ratio settings are copied from the widget's own border before that border
            // is replaced further down, so item.border has to be non-null here.
            wcData.border = new Border() { Name = "border", BorderThickness = "0px,0px,0px,0px", CornerRadius = "2%", BackgroundColor = "#FF000000", Effects = new ScrollEffect() { MoveType = MoveType.MARQUEE_LEFT, Speed = 3 }, Style = 0 };
            wcData.border.AspectRatio.IsLocked = item.border.AspectRatio.IsLocked;
            wcData.border.AspectRatio.Type = item.border.AspectRatio.Type;
            if (item.backgroundColor == null)
            {
                item.backgroundColor = "#00000000";
            }
            item.enable = true;
            item.backgroundDrawable = "";
            item.backgroundMusic = "";
            item.displayRatio = "FULL";

            // IsLoadingInfo is set only while the duration is recomputed. Video length is read
            // from the file as in WritePlaylist; other types go from seconds to milliseconds.
            if (item.duration > 0)
            {
                item.IsLoadingInfo = true;
                if (item.type == "VIDEO")
                {
                    TimeSpan timeSpan = new TimeSpan();
                    string  timeSpan1,  timeSpan3,  timeSpan4,timeSpan2;
                    Boolean timeSpan5;
                    Helper.ThriftHelper.FFmpegHelper.TrpGetVideoInfo(item.originalDataSource,out timeSpan2, out timeSpan1, out timeSpan3, out timeSpan4, out timeSpan5);
                    if (TimeSpan.TryParse(timeSpan2, out timeSpan))
                    {

                    }
                        long seconds = (long)timeSpan.TotalSeconds;
                    long milliseconds = (long)timeSpan.Milliseconds;
                    item.duration = seconds * 1000 + milliseconds;
                }
                else
                {
                    item.duration *= 1000;
                }
                item.IsLoadingInfo = false;
            }
            // The widget gets a new full-size layout object. Callers that captured the old layout
            // reference still hold the pixel values.
            item.layout = new layout();
            item.layout.Setxyzwh("0%", "0%", "100%", "100%");
            item.border = new Border() { Name = "border", BorderThickness = "0px,0px,0px,0px", CornerRadius = "2%", BackgroundColor = "#FF000000", Effects = new ScrollEffect() { MoveType = MoveType.MARQUEE_LEFT, Speed = 3 }, Style = 0 };
            item.outAnimation = new outAnimation { type = 0, duration = 1000 };
            item.constraints = new List<constraints>() { new constraints() { startTime = "1970-01-01T00:00:00Z+8:00", endTime = "4012-01-01T23:59:59Z+8:00", cron = new List<string>() { "0 0 0 ? * 1,2,3,4,5,6,7" } } };
            return wcData;

        }
        #region 长屏逻辑
        //IsLongScreen程序 含有fold的页面
        private bool IsLongScreenProgram(PlayListData data)
        {
            // A playlist counts as long-screen when any scene's page border has a Fold. No scenes
            // means false, and scenes with no page or no border are skipped.
            if (data.sceneItems.Count == 0)
            {
                return false;
            }
            foreach (var item in data.sceneItems)
            {
                if (item.page != null)
                {
                    if (item.page.border != null)
                    {
                        if (item.page.border.Fold != null)
                        {
                            return true;

                        }
                    }
                }
            }
            return false;
        }
        //获取页面中fold
        private FoldModel getLongScreenFoldModel(PlayListData data)
        {
            // Returns the first page-border Fold found, after overwriting its FoldWidth and
            // FoldHeight with the playlist's pixel size. The Fold object itself is changed.
            // WritePlaylist later reads RealWidth, RealHeight, Count and Orientation from it. With
            // no scenes or no fold, the result is null.
            if (data.sceneItems.Count == 0)
            {
                return null;
            }
            foreach (var item in data.sceneItems)
            {
                if (item.page != null)
                {
                    if (item.page.border != null)
                    {
                        if (item.page.border.Fold != null)
                        {
                            item.page.border.Fold.FoldHeight = (int)data.height;
                            item.page.border.Fold.FoldWidth = (int)data.width;
                            return item.page.border.Fold;

                        }
                    }
                }
            }
            return null;
        }

       
        //判断是否出界
        private bool IsCrossLine(FoldModel foldModel, WidgetData data)
        {
            // Builds one origin per fold segment: x = i × RealWidth and y = 0 for horizontal
            // orientation, y = i × RealHeight and x = 0 otherwise.
            List<layout> foldLayoutList = new List<layout>();
            for (int i = 0; i < foldModel.Count; i++)
            {
                layout layout = new layout();
                if (foldModel.Orientation == "HORIZONTAL")
                {
                    layout.x = (i * foldModel.RealWidth).ToString();
                    layout.y = "0";
                }
                else
                {
                    layout.y = (i * foldModel.RealHeight).ToString();
                    layout.x = "0";
                }
                foldLayoutList.Add(layout);
            }
            // A widget crosses when its x span strictly contains an origin's x or its y span
            // strictly contains an origin's y. With RealWidth 1000, x 900 and width 200 cover
            // 1000, so the result is true; an edge that sits exactly on a boundary does not count.
            // The coordinates must parse as integers.
            foreach (var foldItem in foldLayoutList)
            {
                if (!(int.Parse(data.layout.x) >= int.Parse(foldItem.x) || (int.Parse(data.layout.x) + int.Parse(data.layout.width) <= int.Parse(foldItem.x))) || (int.Parse(data.layout.y) < int.Parse(foldItem.y) && (int.Parse(data.layout.y) + int.Parse(data.layout.height) > int.Parse(foldItem.y))))
                {
                    return true;
                }
            }
            return false;
        }

        //转化
        private void ConvertToFoldWidget(FoldModel model, WidgetData rawData)
        {
            // start is the segment that holds the widget's leading edge. count is the number of
            // segments touched, reduced by one when the far edge lands exactly on a boundary. With
            // RealWidth 1000, x 900 and width 1200: start is 0, the end is 2100, and count is 2 -
            // 0 + 1 = 3.
            int count = 0;
            int start = 0;
            if (model.Orientation == "HORIZONTAL")
            {
                start = int.Parse(rawData.layout.x) / model.RealWidth;
                count = (int.Parse(rawData.layout.width) + int.Parse(rawData.layout.x)) / model.RealWidth - int.Parse(rawData.layout.x) / model.RealWidth + 1;
                if ((int.Parse(rawData.layout.width) + int.Parse(rawData.layout.x)) % model.RealWidth == 0)
                {
                    count--;
                }
            }
            else
            {
                start = int.Parse(rawData.layout.y) / model.RealHeight;
                count = (int.Parse(rawData.layout.height) + int.Parse(rawData.layout.y)) / model.RealHeight - int.Parse(rawData.layout.y) / model.RealHeight + 1;
                if ((int.Parse(rawData.layout.height) + int.Parse(rawData.layout.y)) % model.RealHeight == 0)
                {
                    count--;
                }
            }
            // The new fold copies orientation and real sizes from the page fold. Its uuid is the
            // widget's uuid, and the loop below fills its LayoutItems.
            FoldModel tempFoldModel = new FoldModel
            {
                Count = count,
                Enable = true,
                Orientation = model.Orientation,
                RealHeight = model.RealHeight,
                RealWidth = model.RealWidth,
                uuid = rawData.uuid.ToString()
            };
            // Each segment becomes a LayoutBase. The first runs from the widget's offset to the
            // end of its segment (900 to 1000, width 100). Middle segments span a whole segment.
            // The last runs from 0 to the far edge (2100 - 2000 = 100), so the widths add up to
            // 1200. Along the other axis, segment i is shifted by i × RealHeight / Count
            // (RealWidth for vertical orientation), the same shift LayoutConvert applies.
            for (int i = start; i < count + start; i++)
            {
                LayoutBase layout = new LayoutBase();
                if (model.Orientation == "HORIZONTAL")
                {
                    if (i == start)
                    {
                        layout.X = int.Parse(rawData.layout.x) - i * model.RealWidth;
                        layout.Height = int.Parse(rawData.layout.height);
                        layout.Width = model.RealWidth - layout.X;
                        layout.Y = int.Parse(rawData.layout.y) + i * model.RealHeight / model.Count;
                    }
                    else if (i == start + count - 1)
                    {
                        layout.X = 0;
                        layout.Height = int.Parse(rawData.layout.height);
                        layout.Width = int.Parse(rawData.layout.width) + int.Parse(rawData.layout.x) - model.RealWidth * i;
                        layout.Y = model.RealHeight / model.Count * i + int.Parse(rawData.layout.y);
                    }
                    else
                    {
                        layout.X = 0;
                        layout.Height = int.Parse(rawData.layout.height);
                        layout.Width = model.RealWidth;
                        layout.Y = model.RealHeight / model.Count * i + int.Parse(rawData.layout.y);
                    }
                }
                else
                {
                    if (i == start)
                    {
                        layout.Y = int.Parse(rawData.layout.y) - i * model.RealHeight;
                        layout.Width = int.Parse(rawData.layout.width);
                        layout.Height = model.RealHeight - layout.Y;
                        layout.X = int.Parse(rawData.layout.x) + i * model.RealWidth / model.Count;
                    }
                    else if (i == start + count - 1)
                    {
                        layout.Y = 0;
                        layout.Width = int.Parse(rawData.layout.width);
                        layout.Height = int.Parse(rawData.layout.height) + int.Parse(rawData.layout.y) - model.RealHeight * i;
                        layout.X = model.RealWidth / model.Count * i + int.Parse(rawData.layout.x);
                    }
                    else
                    {
                        layout.Y = 0;
                        layout.Width = int.Parse(rawData.layout.width);
                        layout.Height = model.RealHeight;
                        layout.X = model.RealWidth / model.Count * i + int.Parse(rawData.layout.x);
                    }
                }
                tempFoldModel.LayoutItems.Add(layout);
            }
            // The result replaces any Fold the widget already had.
            rawData.Fold = tempFoldModel;
        }

        /// <summary>
        /// Reshapes a size in place by the fold count. Horizontal orientation multiplies the height
        /// and divides the width, so 2000×300 with Count 2 becomes 1000×600; vertical orientation
        /// does the reverse. Integer division drops any remainder.
        /// </summary>
        private void ConvertToFoldLayout(FoldModel model, layout layout)
        {
            int tempHeight = 0;
            int tempWidth = 0;
            if (model.Orientation == "HORIZONTAL")
            {
                tempHeight = int.Parse(layout.height) * model.Count;
                tempWidth = int.Parse(layout.width) / model.Count;
            }
            else
            {
                tempWidth = int.Parse(layout.width) * model.Count;
                tempHeight = int.Parse(layout.height) / model.Count;
            }
            layout.height = tempHeight.ToString();
            layout.width = tempWidth.ToString();
        }



        /// <summary>
        /// Maps a position in place between the long canvas and the folded screen. With isout true
        /// (canvas to screen) and horizontal orientation, x is taken modulo RealWidth and y moves
        /// down by RealHeight / Count for each whole width: RealWidth 1000, RealHeight 600, Count
        /// 2, x 1300, y 50 give x 300, y 350. isout false undoes this: 350 / 300 = 1, so x = 1000 +
        /// 300 and y = 350 % 300 = 50.
        /// </summary>
        private void LayoutConvert(FoldModel tempFM, layout layout, bool isout = true)
        {
            // A null fold leaves the layout unchanged. An orientation other than the two names
            // handled below writes 0 to both x and y. Width and height are never touched.
            if (tempFM != null)
            {
                int tempX = 0;
                int tempY = 0;
                switch (tempFM.Orientation)
                {
                    case "VERTICAL":
                        if (isout)
                        {
                            tempX = System.Convert.ToInt32(layout.y) / tempFM.RealHeight * (tempFM.RealWidth / tempFM.Count) + System.Convert.ToInt32(layout.x);
                            tempY = System.Convert.ToInt32(layout.y) % tempFM.RealHeight;
                        }
                        else
                        {
                            tempX = System.Convert.ToInt32(layout.x) % (tempFM.RealWidth / tempFM.Count);
                            tempY = System.Convert.ToInt32(layout.x) / (tempFM.RealWidth / tempFM.Count) * tempFM.RealHeight + System.Convert.ToInt32(layout.y);
                        }
                        break;
                    case "HORIZONTAL":
                        if (isout)
                        {
                            tempX = System.Convert.ToInt32(layout.x) % tempFM.RealWidth;
                            tempY = System.Convert.ToInt32(layout.x) / tempFM.RealWidth * (tempFM.RealHeight / tempFM.Count) + System.Convert.ToInt32(layout.y);
                        }
                        else
                        {
                            tempX = System.Convert.ToInt32(layout.y) / (tempFM.RealHeight / tempFM.Count) * tempFM.RealWidth + System.Convert.ToInt32(layout.x);
                            tempY = System.Convert.ToInt32(layout.y) % (tempFM.RealHeight / tempFM.Count);
                        }
                        break;
                }
                layout.x = tempX.ToString();
                layout.y = tempY.ToString();
            }
        }

        #endregion

        #region 校正
        /// <summary>
        /// Normalizes a scene's constraints before writing. The list needs at least one entry, and
        /// the first entry's isNotForever must be set, because its Value is read.
        /// </summary>
        private void CorrectConstraints(List<constraints> list)
        {
            bool? IsNotForeverRule = list[0].isNotForever;
            // When the first constraint is open-ended (isNotForever false), only its times of day
            // are kept, and they are placed on the fixed far start and far end dates.
            if (!IsNotForeverRule.Value)
            {
                string SourceStartTime = list[0].startTime.Split('T')[1].Split('Z')[0];
                string SourceEndTime = list[0].endTime.Split('T')[1].Split('Z')[0];
                list[0].startTime = "1970-01-01T" + SourceStartTime + "Z+08:00";
                list[0].endTime = "4012-01-01T" + SourceEndTime + "Z+08:00";
            }
            // An end not written as 24:00:00 is parsed and rewritten through DateTimeHelper. An
            // end inside the 23:59 minute is moved to second 59, so 23:59:30 becomes 23:59:59.
            if (!list[0].endTime.Contains("24:00:00"))
            {
                DateTime temp = Helper.DateTimeHelper.GetTimeFromString(list[0].endTime);
                if (temp.Hour == 23 && temp.Minute == 59)
                {
                    temp = temp.AddSeconds(59 - temp.Second);
                }
                list[0].endTime = Helper.DateTimeHelper.GetDateTime(temp);
            }
            // Later constraints keep their own times of day but take the first constraint's start
            // and end dates; everything from the 'T' onward is preserved.
            string tempDateStart = list[0].startTime.Split('T')[0];
            string tempDateEnd = list[0].endTime.Split('T')[0];
            for (int i = 1; i < list.Count; i++)
            {
                list[i].startTime = tempDateStart + list[i].startTime.Substring(list[i].startTime.IndexOf('T'));
                list[i].endTime = tempDateEnd + list[i].endTime.Substring(list[i].endTime.IndexOf('T'));
            }

            // isNotForever only guides this method. Clearing it to null lets the null-ignoring
            // serializer settings leave it out of the file.
            foreach (var item in list)
            {
                item.isNotForever = null;
            }

        }

        #endregion



        #region Planlsit
        /// <summary>
        /// Writes planlist.json, which indexes the other files. Each path becomes an entry holding
        /// the file name (the text after the last backslash) and the file's MD5, so every listed
        /// file must already be written. Resources are taken as given.
        /// </summary>
        public bool WritePlanlist(out string FilePath, List<string> PlayRelations, List<string> PlaySolutions, List<string> Playlists, List<string> ScheduleConstraints, List<DesUnit> Resources, string name, PlayListData PlayListModel = null)
        {
            if (Sn != null)
            {
                FilePath = FolderPath + Sn + "\\planlist.json";
            }
            else
            {
                FilePath = FolderPath + "\\planlist.json";
            }
            planlist list = new planlist();
            list.source = new source { platform = 2, type = 1 };
            list.name = name;
            foreach (var path in PlayRelations)
            {
                var tempArr = path.Split('\\').ToList();
                DesUnit des = new DesUnit() { fileName = tempArr[tempArr.Count - 1], md5 = FileManager.GetMD5WithFilePath(path) };
                list.playRelations.Add(des);
            }
            foreach (var path in PlaySolutions)
            {
                var tempArr = path.Split('\\').ToList();
                DesUnit des = new DesUnit() { fileName = tempArr[tempArr.Count - 1], md5 = FileManager.GetMD5WithFilePath(path) };
                list.playSolutions.Add(des);
            }
            foreach (var path in Playlists)
            {
                var tempArr = path.Split('\\').ToList();
                DesUnit des = new DesUnit() { fileName = tempArr[tempArr.Count - 1], md5 = FileManager.GetMD5WithFilePath(path) };
                list.playlists.Add(des);
            }
            foreach (var path in ScheduleConstraints)
            {
                var tempArr = path.Split('\\').ToList();
                DesUnit des = new DesUnit() { fileName = tempArr[tempArr.Count - 1], md5 = FileManager.GetMD5WithFilePath(path) };
                list.scheduleConstraints.Add(des);
            }
            list.resources = Resources;
            // For each scene that has a thumbnail, md5 is the thumbnail name up to its first dot,
            // so "ab12.png" gives "ab12".
            if (PlayListModel != null)
            {
                foreach (var item in PlayListModel.sceneItems)
                {
                    if (!string.IsNullOrEmpty(item.thumbnail))
                    {
                        Thumbnail thumb = new Thumbnail();
                        thumb.fileName = item.thumbnail;
                        thumb.md5 = item.thumbnail.Split('.').ElementAt(0);
                        list.thumbnails.Add(thumb);
                    }
                }
            }
            var json = iJsonConvert.SerializeObject(list, Newtonsoft.Json.Formatting.Indented);

            return FileManager.WriteToFile(FilePath, json);

        }
        #endregion

        #region AudioList
        /// <summary>
        /// 生成audioList
        /// </summary>
        /// <returns>音频的uri路径</returns>
        public string WriteAudioList(out string filePath, AudioListData audioList)
        {
            // Item durations are converted from seconds to milliseconds on the caller's object
            // before anything is written.
            if (audioList != null && audioList.audioList != null)
            {
                foreach (var item in audioList.audioList)
                {
                    item.duration = item.duration * 1000;

                }
            }
            filePath = "";
            // A null object, a null list or an empty list writes nothing, leaves filePath empty
            // and returns an empty string.
            if (audioList == null) return "";
            if (audioList.audioList == null) return "";
            if(audioList.audioList.Count() == 0) return "";
            // The file number comes from a counter on GlobalVariable that is incremented before
            // use, so successive lists are written as audioList1.json, audioList2.json and so on.
            GlobalVariable.AudioListID += 1;           //音频列表ID号自增1
            string audioListPath = string.Format("audioList{0}.json", GlobalVariable.AudioListID);
            if (Sn != null)
            {
                filePath = FolderPath + Sn + "\\" + audioListPath;
            }
            else
            {
                filePath = FolderPath + "\\" + audioListPath;
            }
            var json = iJsonConvert.SerializeObject(audioList, Newtonsoft.Json.Formatting.Indented);
            FileManager.WriteToFile(filePath, json);

            // Returns the bare file name, while filePath holds the full path. The result of the
            // write is not returned.
            return audioListPath;
        }
        #endregion

        #region 富文本相关
        /// <summary>
        /// Reads a WPF Run's formatting into the attribute's TextInfo. Background and foreground
        /// must be SolidColorBrush for the casts to succeed. A missing background means
        /// transparent; a present one is also used as the shadow colour, and the shadow is turned
        /// off with a fixed radius and offsets.
        /// </summary>
        private void TodoInline(Run item, ref TextAttribute ta)
        {
            if (item.Background != null)
            {
                ta.TextInfo.BackgroundColor = ((SolidColorBrush)item.Background).Color.ToString();
                ta.TextInfo.ShadowColor = ta.TextInfo.BackgroundColor;
            }
            else
            {
                ta.TextInfo.BackgroundColor = "#00000000";
            }
            if (item.Foreground != null)
            {
                ta.TextInfo.TextColor = ((SolidColorBrush)item.Foreground).Color.ToString();
            }
            ta.TextInfo.ShadowEnable = false;
            ta.TextInfo.ShadowRadius = 10;
            ta.TextInfo.ShadowDx = 2;
            ta.TextInfo.ShadowDy = 2;
            bool temp = false;
            if (item.TextDecorations != null)
            {
                foreach (var decorations in item.TextDecorations)
                {
                    if (decorations.Location == TextDecorationLocation.Underline)
                    {
                        temp = true;
                    }
                }
            }
            // Font size goes through Convert.ToInt32, which rounds halves to even: 12.5 becomes 12
            // and 13.5 becomes 14. The WPF style name is uppercased and parsed into
            // CustomFontStyle, so Italic becomes ITALIC. A bold weight then turns NORMAL into BOLD
            // and ITALIC into BOLD_ITALIC.
            string tempFontFamily = ConvertFontFamilyStr(item.FontFamily.ToString());
            ta.TextInfo.Font = new CustomFont { Family = new System.Collections.ObjectModel.ObservableCollection<string> { tempFontFamily }, Size = System.Convert.ToInt32(item.FontSize), Style = (CustomFontStyle)Enum.Parse(typeof(CustomFontStyle), item.FontStyle.ToString().ToUpper()), IsUnderline = temp };
            string tempFontWeight = "";
            tempFontWeight = item.FontWeight.ToString();
            if (item.FontWeight.ToString() == "Bold" && ta.TextInfo.Font.Style == CustomFontStyle.NORMAL)
            {
                ta.TextInfo.Font.Style = CustomFontStyle.BOLD;
            }
            if (item.FontWeight.ToString() == "Bold" && ta.TextInfo.Font.Style == CustomFontStyle.ITALIC)
            {
                ta.TextInfo.Font.Style = CustomFontStyle.BOLD_ITALIC;
            }

        }

        /// <summary>
        /// Inverse of the overload above, used by ConverToText. Colour strings are parsed by
        /// ColorConverter, and the first family name is used, so Family needs at least one entry.
        /// The style value sets weight and italics; NORMAL leaves the Run's defaults.
        /// </summary>
        private void TodoInline(TextAttribute taxtInfo, ref Run run)
        {
            #region  text-Info
            if (taxtInfo.TextInfo.BackgroundColor != null)
            {
                run.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(taxtInfo.TextInfo.BackgroundColor));
            }
            if (taxtInfo.TextInfo.TextColor != null)
            {
                run.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(taxtInfo.TextInfo.TextColor));
            }

            #endregion
            #region fontinfo
            run.FontFamily = new FontFamily(taxtInfo.TextInfo.Font.Family[0]);
            run.FontSize = taxtInfo.TextInfo.Font.Size;
            if (taxtInfo.TextInfo.Font.IsUnderline)
            {
                run.TextDecorations.Add(new TextDecoration() { Location = TextDecorationLocation.Underline });
            }
            switch (taxtInfo.TextInfo.Font.Style)
            {
                case CustomFontStyle.BOLD:
                    run.FontWeight = FontWeights.Bold;
                    break;
                case CustomFontStyle.NORMAL:
                    break;
                case CustomFontStyle.ITALIC:
                    run.FontStyle = FontStyles.Italic;
                    break;
                case CustomFontStyle.BOLD_ITALIC:
                    run.FontWeight = FontWeights.Bold;
                    run.FontStyle = FontStyles.Italic;
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Returns the given name unchanged, both for the three listed families and for any other
        /// name.
        /// </summary>
        private string ConvertFontFamilyStr(string fontStr)
        {
            switch (fontStr)
            {
                case "宋体": return "宋体";
                case "楷体": return "楷体";
                case "微软雅黑": return "微软雅黑";
                default: return fontStr;
            }
        }

        /// <summary>
        /// Turns one WPF paragraph into a Line of segments. Each inline adds a new TextAttribute to
        /// rti whose Key is its index in the list, so keys run 0, 1, 2. For a Span, the Runs inside
        /// are read in turn, and the last one's text and format are kept.
        /// </summary>
        private Line ConvertParagraphToLine(Paragraph Pitem, ref RichTextInfo rti)
        {
            Line line = new Line();

            foreach (var itemInline in Pitem.Inlines)//转换文字属性
            {
                TextAttribute ta = new TextAttribute { Key = rti.Content.TextAttributes.Count };
                rti.Content.TextAttributes.Add(ta);
                Seg seg = new Seg();
                if (itemInline is Run)
                {
                    seg.Content = ((Run)itemInline).Text;
                    TodoInline((Run)itemInline, ref ta);
                }
                else if (itemInline is Span)
                {
                    foreach (var childItem in ((Span)itemInline).Inlines)
                    {
                        if (childItem is Run)
                        {
                            seg.Content = ((Run)childItem).Text;
                            TodoInline((Run)childItem, ref ta);
                        }
                    }
                }
                // A segment refers to attribute 0 when the inline has no brushes of its own and
                // its font family, size, style and underline compare equal to attribute 0's;
                // otherwise it refers to its own attribute. The attribute is added to rti in both
                // cases.
                if (itemInline.Background == null && itemInline.Foreground == null
                    && ta.TextInfo.Font.Family == rti.Content.TextAttributes[0].TextInfo.Font.Family && ta.TextInfo.Font.Size == rti.Content.TextAttributes[0].TextInfo.Font.Size
                    && ta.TextInfo.Font.Style == rti.Content.TextAttributes[0].TextInfo.Font.Style && ta.TextInfo.Font.IsUnderline == rti.Content.TextAttributes[0].TextInfo.Font.IsUnderline)
                {
                    seg.AttributeKey = rti.Content.TextAttributes[0].Key;
                    line.Segs.Add(seg);
                }
                else
                {
                    seg.AttributeKey = ta.Key;
                    line.Segs.Add(seg);
                }
            }

            return line;
        }
        #endregion

        #region 脚本控件转图片

        /// <summary>
        /// 将脚本控件转换成为表头图片容器和图片组容器
        /// </summary>
        private List<WidgetContainerData> ConvertOffice(WidgetData item, double width, double height, bool isLongScreen, Model.JsonModel.FoldModel tempFM, bool isExport, ref int WidgetContainerIndex, ref int WidgetIndex)
        {
            // Splits an office widget into two containers: a picture of the header image at the
            // widget's position, and below it a picture group holding the page images. Metadata
            // may arrive as OfficeData or as JSON text. For another widget type, OfficeData stays
            // empty and its HeadImagePath is used as it is.
            OfficeData office = new OfficeData();
            if (item.type == MediaTypeEnum.OfficeControl.ToString())
            {
                if (!(item.metadata is OfficeData))
                {
                    office = iJsonConvert.DeserializeObject<OfficeData>(item.metadata.ToString());
                }
                else
                {
                    office = (OfficeData)item.metadata;
                }
            }
            List<WidgetContainerData> result = new List<WidgetContainerData>();
            WidgetData widget = new WidgetData(new Source.DBModel.Widget(item));
            // The header widget takes the image's Width and Height. A header 80 high produces an
            // 80-high strip, and the group below starts 80 lower and is 80 shorter.
            BitmapImage temp = FileManager.GetImage(office.HeadImagePath);
            double height1 = temp.Height;
            double width1 = temp.Width;
            widget.type = MediaTypeEnum.PICTURE.ToString();
            widget.originalDataSource = office.HeadImagePath;
            widget.ShowPic = Model.Bll.PlayListEditBLL.WidgetDataOperationBLL.GetInstance().GetShowPic(item);
            widget.dataSource = FileManager.GetMD5WithFilePath(office.HeadImagePath) + Path.GetExtension(office.HeadImagePath);
            widget.layout.width = width1.ToString();
            widget.layout.height = height1.ToString();
            widget.metadata = null;
            WidgetContainerData headData = ConvertWidgetContainerData(widget, width, height, isLongScreen, tempFM, isExport, ref WidgetContainerIndex, ref WidgetIndex);
            result.Add(headData);
            WidgetData medWidget = new WidgetData(new Source.DBModel.Widget(item));
            medWidget.layout.y = (System.Convert.ToDouble(medWidget.layout.y) +height1 ).ToString();
            medWidget.layout.height = (System.Convert.ToDouble(medWidget.layout.height) - height1).ToString();

            // The group container is created before the metadata and type change, but it holds the
            // same medWidget object, so the container carries the PICTURE_GROUP type and picture
            // list set afterwards. Both containers draw their Ids from the shared ref counters.
            WidgetContainerData medWidgetContainerData = ConvertWidgetContainerData(medWidget, width, height, isLongScreen, tempFM, isExport, ref WidgetContainerIndex, ref WidgetIndex);
            object json = ConvertMetadata(medWidget);
            medWidget.metadata = json;
            medWidget.type = MediaTypeEnum.PICTURE_GROUP.ToString();
            result.Add(medWidgetContainerData);
            return result;
        }
        #endregion


        #region 元数据转换


        #region 富文本回调委托
        /// <summary>
        /// 一打包就会调用此委托
        /// </summary>
        public Action<RichTextInfo> RichTextCallback { get; set; }
        #endregion

        /// <summary>
        /// Converts editor metadata into the player form according to the widget type and returns
        /// the value to store; any other type returns the metadata unchanged. OfficeControl also
        /// changes the widget's type to PICTURE_GROUP.
        /// </summary>
        private object ConvertMetadata(WidgetData wm)
        {
            object old = wm.metadata;
            switch (wm.type)
            {
                case "OfficeControl":
                    OfficeData office = new OfficeData();
                    if (!(wm.metadata is OfficeData))
                    {
                        office = iJsonConvert.DeserializeObject<OfficeData>(wm.metadata.ToString());
                    }
                    else
                    {
                        office = (OfficeData)wm.metadata;
                    }
                    // The scroll effect is forced to an upward marquee with head-tail joining and
                    // zero spacing. These changes are made on the ScrollAttributes object taken
                    // from the office data.
                    PictureList result = new PictureList() { Guid = office.Guid };
                    result.ScrollAttributes = office.ScrollAttributes;
                    result.TwinkleAttributes = office.TwinkleAttributes;
                    result.ScrollAttributes.Effect.MoveType = MoveType.MARQUEE_UP;
                    result.ScrollAttributes.Effect.IsHeadTail = true;
                    result.ScrollAttributes.Effect.HeadTailSpacing = "0";
                    int k = 0;

                    // Each page image becomes a numbered picture (Id 1, 2, and so on) named by its
                    // MD5 plus extension. It lasts OnePageDuration seconds converted to
                    // milliseconds, so 5 gives 5000. For nonePlay, only the first picture is kept,
                    // with the widget's own duration and no entry animation.
                    foreach (var picture in office.ImagePaths)
                    {
                        ++k;
                        string md = FileManager.GetMD5WithFilePath(picture);
                        PictureItem item = new PictureItem()
                        {
                            OriginalDataSource = picture,
                            DataSource = md + Path.GetExtension(picture),
                            Duration = office.OnePageDuration * 1000,
                            InAnimation = new Animation { type = office.InAnimationType, duration = office.InAnimationDuration },
                            IsEnable = true,
                            Id = k
                        };
                        result.PictureListSource.Add(item);
                        if (office.Type == SwitchingType.nonePlay)//上下    播一遍
                        {
                            item.Duration = wm.duration;
                            item.InAnimation.type = (int)Evtavo.Platform.BusinessModel.AnimationType.NONE_RENDER;
                            break;
                        }
                    }
                    result.Type = office.Type;
                    result.ImageType = office.ImageType;
                    result.OfficeType = office.OfficeType;
                    result.FixedRows = office.FixedRows;

                    wm.type = MediaTypeEnum.PICTURE_GROUP.ToString();
                    return result;
                case "ARCH_TEXT":
                    RichTextInfo richTextInfo = new RichTextInfo();
                    if (!(wm.metadata is RichTextInfo))
                    {
                        richTextInfo = iJsonConvert.DeserializeObject<RichTextInfo>(wm.metadata.ToString());
                    }
                    else
                    {
                        richTextInfo = (RichTextInfo)wm.metadata;

                    }
                    // When the text is only the preview-not-supported placeholder from the
                    // resource dictionary, the metadata is returned unchanged and the widget is
                    // not touched. When Paragraphs is non-empty, its first paragraph, line and
                    // segment must each exist.
                    if (richTextInfo.Content.Paragraphs.Count > 0 && richTextInfo.Content.Paragraphs[0].Lines[0].Segs[0].Content == ResourceDictionaryManager.GetResource("PlaycorePreviewNotSupported"))
                    {
                        return old;

                    }
                    // Attributes are rebuilt from the XAML below, and the widget's local sources
                    // are cleared. RemainDuration goes from seconds to milliseconds; ConverToText
                    // divides it back.
                    richTextInfo.Content.TextAttributes.Clear();
                    richTextInfo.ItemSource = "";
                    wm.backgroundDrawable = null;
                    wm.backgroundMusic = null;
                    wm.originalDataSource = "";
                    wm.dataSource = "";
                    richTextInfo.Content.DisplayStyle.PageSwitchAttributes.RemainDuration = richTextInfo.Content.DisplayStyle.PageSwitchAttributes.RemainDuration * 1000;
                    string flowDocumentString = richTextInfo.RichText;
                    // Only text that contains a FlowDocument is parsed, and XamlReader throws on
                    // text it cannot load. Each top-level block becomes one Paragraph carrying the
                    // widget's background colour and vertical alignment. Spacing is read from
                    // strings such as "12px", which gives 12; a blank value gives 0.
                    if (flowDocumentString != null && flowDocumentString.Contains("<FlowDocument"))
                    {
                        MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(flowDocumentString));
                        FlowDocument flowDocument = (FlowDocument)System.Windows.Markup.XamlReader.Load(ms);
                        BrushConverter brushConverter = new BrushConverter();
                        richTextInfo.Content.Paragraphs.Clear();
                        foreach (var item in flowDocument.Blocks)
                        {
                            Source.JsonModel.RichText.Paragraph temp = new Source.JsonModel.RichText.Paragraph();
                            if (string.IsNullOrWhiteSpace(richTextInfo.LineSpacing))
                            {
                                temp.LineSpacing = 0;
                            }
                            else
                            {
                                temp.LineSpacing = System.Convert.ToInt32(richTextInfo.LineSpacing.ToLower().Replace("px", string.Empty));
                            }
                            if (string.IsNullOrWhiteSpace(richTextInfo.LetterSpacing))
                            {
                                temp.LetterSpacing = 0;
                            }
                            else
                            {
                                temp.LetterSpacing = System.Convert.ToInt32(richTextInfo.LetterSpacing.ToLower().Replace("px", string.Empty));
                            }
                            temp.BackgroundColor = wm.backgroundColor;
                            temp.VerticalAlignment = richTextInfo.VerTextAlignment;
                            // A List contributes one Line for each paragraph in its items.
                            // Alignment names are uppercased, so Center becomes CENTER, and the
                            // last paragraph read sets the value.
                            if (item is List)
                            {
                                foreach (var block in ((List)item).ListItems)
                                {
                                    foreach (var block2 in block.Blocks)
                                    {
                                        if (block2 is Paragraph)
                                        {
                                            temp.HorizontalAlignment = block2.TextAlignment.ToString().ToUpper();
                                            Line line = ConvertParagraphToLine((Paragraph)block2, ref richTextInfo);
                                            temp.Lines.Add(line);
                                        }
                                    }
                                }
                            }
                            if (item is Paragraph)
                            {
                                temp.HorizontalAlignment = item.TextAlignment.ToString().ToUpper();
                                Line line = ConvertParagraphToLine((Paragraph)item, ref richTextInfo);
                                temp.Lines.Add(line);
                            }
                            richTextInfo.Content.Paragraphs.Add(temp);
                        }
                    }
                    richTextInfo.LineSpacing = null;
                    richTextInfo.Content.DisplayStyle.SingleLine = false;

                    // RichTextCallback, when set, receives every converted rich text before it is
                    // returned.
                    if (RichTextCallback != null)
                    {
                        RichTextCallback.Invoke(richTextInfo);
                    }
                    return richTextInfo;
                default:
                    return old;
            }
        }
        #endregion

        #region 播放解析json文件





        /// <summary>
        /// Reads a written playlist back in the older layout, where each container holds one
        /// widget. When height is not positive, the size defaults to 512×512 and that size is also
        /// written onto the input. Scene durations are divided by 1000, and percent layouts become
        /// pixels, so 25% of 1920 is 480.
        /// </summary>
        public PlayListData ConverToPlayListDataV1(PlayListData model)
        {
            PlayListData result = new PlayListData();
            if (model.height > 0)
            {
                result.height = model.height;
                result.width = model.width;
            }
            else
            {
                result.height = model.height = 512;
                result.width = model.width = 512;
            }

            result.desc = model.desc;
            result.thumbpath = model.thumbpath;
            result.name = model.name;
            result.uuid = model.uuid;
            foreach (var scene in model.sceneItems)
            {
                SceneData rScene = new SceneData(new Source.DBModel.Scene(scene));
                rScene.duration = rScene.duration / 1000;
                result.sceneItems.Add(rScene);//设置好所有页面信息
                #region 设置布局
                rScene.page = new PageData();
                foreach (var item in scene.page.widgetContainers)
                {
                    layout tempLayout = new layout();
                    tempLayout.screenWidth = model.width;
                    tempLayout.screenHeight = model.height;
                    tempLayout.Setxyzwh(string.Format("{0}", CustomConvert.ToDouble(item.layout.x.Replace("%", string.Empty)) * model.width / 100), string.Format("{0}", CustomConvert.ToDouble(item.layout.y.Replace("%", string.Empty)) * model.height / 100), string.Format("{0}", CustomConvert.ToDouble(item.layout.width.Replace("%", string.Empty)) * model.width / 100), string.Format("{0}", CustomConvert.ToDouble(item.layout.height.Replace("%", string.Empty)) * model.height / 100));
                    // Only the first widget of each container is kept on the page. Its local path
                    // is rebuilt from the configured Media folder and its dataSource.
                    WidgetData widget = item.contents.Widgets[0];
                    widget.layout = tempLayout;
                    widget.originalDataSource = ConfigFileManager.ConfigPath + "\\Media\\" + widget.dataSource;

                    if (widget.duration > 0)
                    {
                        widget.duration = (long)Math.Ceiling((decimal)(widget.duration / 1000));
                    }
                    if (widget.repeatCount == null || widget.repeatCount == 0)
                    {

                        widget.repeatCount = 1;
                    }
                    // Rich-text metadata is read as JSON text, and its XAML is rebuilt by
                    // ConverToText.
                    if (widget.type == MediaTypeEnum.ARCH_TEXT.ToString())
                    {
                        RichTextInfo temp = iJsonConvert.DeserializeObject<RichTextInfo>(widget.metadata.ToString());
                        temp.RichText = ConverToText(temp);
                        widget.metadata = temp;
                    }

                    rScene.page.widgets.Add(widget);//设置好所有单个widget的md5path等信息
                }
                #endregion

            }
            // OwnFileSize is the sum of the page widgets' filesize values.
            result.OwnFileSize = GetOwnFileSize(result).ToString();

            return result;

        }
        /// <summary>
        /// Reads a written playlist back for editing or playback. The first scene's page-border
        /// Fold, if there is one, decides whether exported positions are unfolded onto the long
        /// canvas. Containers with PCType 0 become single page widgets again; PCType 1 containers
        /// stay containers with their widgets updated.
        /// </summary>
        public PlayListData ConverToPlayListData(PlayListData model, bool IsExport = false)
        {
            PlayListData result = new PlayListData { pickPolicy = "ORDER", Id = model.Id };
            SceneData TempScene = model.sceneItems.FirstOrDefault();
            FoldModel tempFM = null;
            if (TempScene != null)
            {
                tempFM = TempScene.page.border?.Fold;

            }

            if (model.height > 0)
            {
                result.height = model.height;
                result.width = model.width;
            }
            else
            {
                result.height = model.height = 512;
                result.width = model.width = 512;
            }
            result.desc = model.desc;
            result.thumbpath = model.thumbpath;
            result.name = model.name;
            result.uuid = model.uuid;
            result.ProgramModel = model.ProgramModel;
            foreach (var item in model.sceneItems)
            {
                SceneData rScene = new SceneData(new Source.DBModel.Scene(item));
                // A scene whose first constraint does not exactly match the two literal open-ended
                // strings is flagged isNotForever. CorrectConstraints reads this flag when the
                // playlist is written again. The first constraint must exist.
                if (!(item.constraints[0].startTime == "1970-01-01T00:00:00Z+08:00" && item.constraints[0].endTime == "4012-1-1T24:00:00Z+08:00"))
                {
                    rScene.constraints[0].isNotForever = true;
                }

                rScene.duration = rScene.duration / 1000;


                result.sceneItems.Add(rScene);//设置好所有页面信息
                #region 设置布局
                rScene.page = new PageData();

                rScene.page.Id = rScene.Id;
                rScene.page.name = item.page.name;
                rScene.page.border = item.page.border;

                #region widgets容器 嵌套 加入容器层
                // The containers are copied out and the input page's collection is cleared, so the
                // caller's model has no containers after this call.
                var tempWidgetContainers = item.page.widgetContainers.ToList();
                item.page.widgetContainers.Clear();
                foreach (var itemWgCot in tempWidgetContainers)
                {
                    layout tempLayout = new layout();
                    if (tempFM != null)
                    {
                        switch (tempFM.Orientation)
                        {
                            case "VERTICAL":
                                tempLayout.screenWidth = (double)(tempFM.RealWidth / tempFM.Count);
                                tempLayout.screenHeight = tempFM.RealHeight * tempFM.Count;
                                break;
                            case "HORIZONTAL":
                                tempLayout.screenHeight = (double)(tempFM.RealHeight / tempFM.Count);
                                tempLayout.screenWidth = tempFM.RealWidth * tempFM.Count;
                                break;
                        }
                    }
                    else
                    {
                        tempLayout.screenWidth = model.width;
                        tempLayout.screenHeight = model.height;
                    }
                    switch (itemWgCot.PCType)
                    {
                        case 0:
                            WidgetData tempData = new WidgetData();
                            tempData = itemWgCot.contents.Widgets[0];
                            // A non-empty ExportLayout.x means the file came from an export and
                            // holds pixel values. For the listed media types on a folded playlist,
                            // those values are first mapped back onto the long canvas by
                            // LayoutConvert with isout false. Otherwise the percent layout is
                            // scaled by the playlist size.
                            if (!string.IsNullOrWhiteSpace(itemWgCot.ExportLayout.x))
                            {
                                #region 播放
                                if (tempFM != null)
                                {
                                    var type = MediaTypeEnum.UNDEFINED;
                                    Enum.TryParse<MediaTypeEnum>(tempData.type, out type);
                                    switch (type)
                                    {

                                        case MediaTypeEnum.ARCH_TEXT:
                                        case MediaTypeEnum.PICTURE:
                                        case MediaTypeEnum.GIF://坐标 高宽 转换
                                        case MediaTypeEnum.VIDEO:
                                        case MediaTypeEnum.DIGITAL_CLOCK:
                                        case MediaTypeEnum.ANALOG_CLOCK:
                                        case MediaTypeEnum.SIMPLE_WEATHER:
                                        case MediaTypeEnum.COLORFUL_TEXT:

                                            LayoutConvert(tempFM, itemWgCot.ExportLayout, false);
                                            break;
                                    }
                                }
                                tempLayout.Setxyzwh(string.Format("{0}", CustomConvert.ToDouble(itemWgCot.ExportLayout.x)), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.ExportLayout.y)), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.ExportLayout.width)), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.ExportLayout.height)));

                                #endregion
                            }
                            else//编辑
                            {
                                tempLayout.Setxyzwh(string.Format("{0}", CustomConvert.ToDouble(itemWgCot.layout.x.Replace("%", string.Empty)) * model.width / 100), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.layout.y.Replace("%", string.Empty)) * model.height / 100), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.layout.width.Replace("%", string.Empty)) * model.width / 100), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.layout.height.Replace("%", string.Empty)) * model.height / 100));

                            }
                            tempLayout.screenWidth = model.width;
                            tempLayout.screenHeight = model.height;
                            tempData.layout = tempLayout;



                            // The local path is the Media folder plus dataSource. Without metadata
                            // it is assigned, except that HTML gets null. With metadata it is
                            // assigned only if that file exists. Video takes it in every case.
                            var temp = Global.ConfigFileManager.ConfigPath + "\\Media\\" + tempData.dataSource;
                            if (tempData.metadata == null)
                            {
                                if (tempData.type == MediaTypeEnum.HTML.ToString())
                                {
                                    tempData.originalDataSource = null;
                                }
                                else
                                {
                                    tempData.originalDataSource = ConfigFileManager.ConfigPath + "\\Media\\" + tempData.dataSource;
                                }

                            }
                            else
                            {
                                if (File.Exists(temp))
                                {
                                    tempData.originalDataSource = temp;
                                }
                            }
                            if (tempData.type.ToUpper() == MediaTypeEnum.VIDEO.ToString())
                            {
                                tempData.originalDataSource = temp;
                            }
                            // Durations go from milliseconds back to seconds, and a missing or
                            // zero repeat count becomes 1.
                            if (tempData.duration > 0)
                            {
                                tempData.duration = (long)Math.Ceiling((decimal)(tempData.duration / 1000));
                            }
                            if (tempData.repeatCount == null || tempData.repeatCount == 0)
                            {

                                tempData.repeatCount = 1;
                            }


                            // ConverJsonToMetadata turns the player metadata back into editor
                            // form.
                            tempData.metadata = ConverJsonToMetadata(tempData);
                            rScene.page.widgets.Add(tempData);//设置好所有单个widget的md5path等信息
                            break;
                        case 1:
                            // Each widget gets the same path and duration handling as above. They
                            // are all assigned the one tempLayout object, so the widgets and the
                            // container share it; its screen size is reset to the playlist size
                            // afterwards.
                            foreach (var wm in itemWgCot.contents.Widgets)
                            {
                                var tempPath = ConfigFileManager.ConfigPath + "\\Media\\" + wm.dataSource;
                                if (wm.metadata == null)
                                {
                                    if (wm.type == MediaTypeEnum.HTML.ToString())
                                    {
                                        wm.originalDataSource = null;
                                    }
                                    else
                                    {
                                        wm.originalDataSource = ConfigFileManager.ConfigPath + "\\Media\\" + wm.dataSource;
                                    }

                                }
                                else
                                {
                                    if (File.Exists(tempPath))
                                    {
                                        wm.originalDataSource = tempPath;
                                    }
                                }
                                if (wm.type.ToUpper() == MediaTypeEnum.VIDEO.ToString())
                                {
                                    wm.originalDataSource = tempPath;
                                }
                                if (wm.duration > 0)
                                {
                                    wm.duration = (long)Math.Ceiling((decimal)(wm.duration / 1000));
                                }
                                if (wm.repeatCount == null || wm.repeatCount == 0)
                                {

                                    wm.repeatCount = 1;
                                }

                                #region 播放
                                if (!string.IsNullOrWhiteSpace(itemWgCot.ExportLayout.x))
                                {
                                    if (tempFM != null)
                                    {
                                        var type = MediaTypeEnum.UNDEFINED;
                                        Enum.TryParse<MediaTypeEnum>(wm.type, out type);
                                        switch (type)
                                        {

                                            case MediaTypeEnum.ARCH_TEXT:
                                            case MediaTypeEnum.PICTURE:
                                            case MediaTypeEnum.GIF:
                                            case MediaTypeEnum.VIDEO:
                                            case MediaTypeEnum.DIGITAL_CLOCK:
                                            case MediaTypeEnum.ANALOG_CLOCK:
                                            case MediaTypeEnum.SIMPLE_WEATHER:
                                            case MediaTypeEnum.COLORFUL_TEXT:

                                                LayoutConvert(tempFM, itemWgCot.ExportLayout, false);
                                                break;
                                        }
                                    }
                                    tempLayout.Setxyzwh(string.Format("{0}", CustomConvert.ToDouble(itemWgCot.ExportLayout.x)), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.ExportLayout.y)), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.ExportLayout.width)), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.ExportLayout.height)));
                                }
                                else
                                {
                                    tempLayout.Setxyzwh(string.Format("{0}", CustomConvert.ToDouble(itemWgCot.layout.x.Replace("%", string.Empty)) * model.width / 100), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.layout.y.Replace("%", string.Empty)) * model.height / 100), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.layout.width.Replace("%", string.Empty)) * model.width / 100), string.Format("{0}", CustomConvert.ToDouble(itemWgCot.layout.height.Replace("%", string.Empty)) * model.height / 100));

                                }
                                #endregion

                                wm.layout = tempLayout;

                                wm.metadata = ConverJsonToMetadata(wm);
                            }
                            foreach (var itemWm in itemWgCot.contents.Widgets)
                            {
                                itemWm.layout.screenWidth = model.width;
                                itemWm.layout.screenHeight = model.height;
                            }
                            tempLayout.screenWidth = model.width;
                            tempLayout.screenHeight = model.height;
                            itemWgCot.layout = tempLayout;
                            rScene.page.widgetContainers.Add(itemWgCot);
                            break;

                    }

                }
                #endregion
                #endregion

            }

            // When no size is recorded, it is computed through WidgetDataOperationBLL.
            if (result.OwnFileSize == "0" || string.IsNullOrWhiteSpace(result.OwnFileSize))//解决之前版本缺少数据问题
            {
                result.OwnFileSize = Model.Bll.PlayListEditBLL.WidgetDataOperationBLL.GetInstance().GetOwnFileSize(result).ToString();
            }

            return result;

        }



        /// <summary>
        /// Inverse of ConvertMetadata. Null stays null. PICTURE_GROUP becomes OfficeData, with the
        /// entry animation and page duration taken from the first picture and milliseconds turned
        /// back into seconds (5000 gives 5). ARCH_TEXT gets its XAML rebuilt. Other types pass
        /// through unchanged.
        /// </summary>
        private object ConverJsonToMetadata(WidgetData wm)
        {
            object old = wm.metadata;
            if (old == null)
            {
                return null;
            }

            switch (wm.type)
            {
                case "PICTURE_GROUP":
                    PictureList list = new PictureList();
                    if (!(wm.metadata is PictureList))
                    {
                        list = iJsonConvert.DeserializeObject<PictureList>(wm.metadata.ToString());
                    }
                    else
                    {
                        list = (PictureList)wm.metadata;
                    }
                    OfficeData newOffice = new OfficeData();
                    newOffice.Guid = list.Guid;
                    newOffice.ImageType = System.Convert.ToInt32(list.ImageType);
                    newOffice.Type = list.Type;
                    newOffice.FixedRows = list.FixedRows;
                    newOffice.ScrollAttributes = list.ScrollAttributes;
                    newOffice.TwinkleAttributes = list.TwinkleAttributes;
                    // An empty picture list leaves the animation and page-duration fields at their
                    // defaults.
                    var pitem = list.PictureListSource.FirstOrDefault();
                    if (pitem != null)
                    {
                        newOffice.InAnimationDuration = pitem.InAnimation.duration;
                        newOffice.InAnimationType = pitem.InAnimation.type;
                        newOffice.OnePageDuration = pitem.Duration / 1000;
                    }
                    return newOffice;
                case "ARCH_TEXT":
                    RichTextInfo rti = new RichTextInfo();
                    if (!(wm.metadata is RichTextInfo))
                    {
                        rti = iJsonConvert.DeserializeObject<RichTextInfo>(wm.metadata.ToString());
                    }
                    else
                    {
                        rti = (RichTextInfo)wm.metadata;

                    }
                    rti.RichText = ConverToText(rti);
                    return rti;
                default:
                    return old;
            }
        }

        /// <summary>
        /// Sums filesize over the page widgets that have one. Widgets inside containers are not
        /// counted, and a null or empty scene list gives 0.
        /// </summary>
        private long GetOwnFileSize(PlayListData model)
        {
            long Items_OwnFileSize = 0;
            #region 计算出页面集合文件总大小
            if (model.sceneItems != null && model.sceneItems.Count > 0)
            {
                foreach (var sc in model.sceneItems)
                {
                    if (sc != null && sc.page != null && sc.page.widgets != null & sc.page.widgets.Count > 0)
                    {
                        foreach (var wed in sc.page.widgets)
                        {
                            if (wed.filesize.HasValue) Items_OwnFileSize += wed.filesize.Value;
                        }
                    }
                }
            }
            #endregion

            return Items_OwnFileSize;
        }

        /// <summary>
        /// Rebuilds the XAML text from the segment form for the editor. Each Line becomes a WPF
        /// Paragraph aligned by its Paragraph's HorizontalAlignment. Any exception yields null, and
        /// empty RichText is returned as it is.
        /// </summary>
        private string ConverToText(RichTextInfo rti)
        {
            if (!string.IsNullOrWhiteSpace(rti.RichText))
            {
                try
                {
                    FlowDocument flowDocument = new FlowDocument();
                    // RemainDuration is divided by 1000, undoing the multiplication in
                    // ConvertMetadata. The document alignment and VerTextAlignment end up taken
                    // from the last paragraph.
                    rti.Content.DisplayStyle.PageSwitchAttributes.RemainDuration = rti.Content.DisplayStyle.PageSwitchAttributes.RemainDuration / 1000;

                    foreach (var p in rti.Content.Paragraphs)
                    {

                        switch (p.HorizontalAlignment)
                        {
                            case "LEFT":
                                flowDocument.TextAlignment = TextAlignment.Left;
                                break;
                            case "CENTER":
                                flowDocument.TextAlignment = TextAlignment.Center;
                                break;
                            case "RIGHT":
                                flowDocument.TextAlignment = TextAlignment.Right;
                                break;
                        }
                        rti.VerTextAlignment = p.VerticalAlignment;
                        foreach (var l in p.Lines)
                        {
                            Paragraph paragraph = new Paragraph();
                            if ("LEFT" == p.HorizontalAlignment)
                            {
                                paragraph.TextAlignment = TextAlignment.Left;
                            }
                            if ("CENTER" == p.HorizontalAlignment)
                            {
                                paragraph.TextAlignment = TextAlignment.Center;
                            }
                            if ("RIGHT" == p.HorizontalAlignment)
                            {
                                paragraph.TextAlignment = TextAlignment.Right;
                            }
                            foreach (var Sitem in l.Segs)
                            {
                                Run temp = new Run();
                                temp.Text = Sitem.Content;
                                // Each segment becomes a Run styled by the attribute with the
                                // matching key; a segment with no matching attribute keeps the
                                // Run's defaults.
                                var ta = rti.Content.TextAttributes.FirstOrDefault(x => x.Key == Sitem.AttributeKey);
                                if (ta != null)
                                {
                                    TodoInline(ta, ref temp);
                                }
                                paragraph.Inlines.Add(temp);
                            }
                            flowDocument.Blocks.Add(paragraph);
                        }
                    }
                    return System.Windows.Markup.XamlWriter.Save(flowDocument);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                return rti.RichText;
            }
        }
        #endregion


    }
}
