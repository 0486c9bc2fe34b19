/*
 * Backs the guide-video window. On load, it fills the tip text, the description and a
 * language-specific video path. guideType, fixed in the constructor, picks between two variants: 1
 * selects the "plan" texts and video, and any other value selects the "play" ones. Only the
 * constructor that takes the type creates the Loaded command.
 */
using System.IO;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Log;
using Evtavo.Platform.ViewModel;
using System.Windows.Input;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.PlayList.View.Interaction;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class PlayListGuideViewModel : ViewModelBase
    {
        private string videoPath;
        private string tip_PlayGuide;
        private string directive_Description;
        /// <summary>
        /// 引导类型
        /// </summary>
        private int guideType=0;

        /// <summary>
        /// This constructor leaves Loaded null, so binding its window's load event runs nothing,
        /// and the texts and VideoPath stay null.
        /// </summary>
        public PlayListGuideViewModel()
        {
        }

        public PlayListGuideViewModel(int type){

            guideType = type;
	        Loaded = new DelegateCommand<object>(OnLoaded, arg => true);
      
        }

        #region 属性

        /// <summary>
        /// 视频路径
        /// </summary>
        public string VideoPath
        {
            get { return videoPath; }
            set { SetProperty(ref videoPath, value); }
        }
        /// <summary>
        /// 观看提示
        /// </summary>
        public string Tip_PlayGuide
        {
            get { return tip_PlayGuide; }
            set { SetProperty(ref tip_PlayGuide, value); }
        }

        /// <summary>
        /// 内容说明
        /// </summary>
        public string Directive_Description
        {
            get { return directive_Description; }
            set { SetProperty(ref directive_Description, value); }
        }
        #endregion

        public ICommand Loaded { get; set; }
        /// <summary>
        /// 窗口加载时执行
        /// </summary>
        public void OnLoaded(object obj)
        {
             // The resource keys follow the same split as the video files below, so the text and
             // the video always come from the same guide type.
             if (guideType == 1)
             {
                 Tip_PlayGuide = ResourceDictionaryManager.GetResource("Plan_understandPlay");
                 Directive_Description = ResourceDictionaryManager.GetResource("Plan_Description");
             }
             else
             {
                 Tip_PlayGuide = ResourceDictionaryManager.GetResource("Tip_playGuide");
                 Directive_Description = ResourceDictionaryManager.GetResource("Directive_Description");
             }
          

            // The language code picks the file suffix: "ZH" gives _cn and "JP" gives _jp, and any
            // other code falls back to _en. For example, guideType 1 with "JP" yields AppWorkPath
            // + "\File\Video\plan_jp.mp4".
            switch (GlobalVariable.CurrentLanguage)
            {
                #region 设置默认视频路径
                case "ZH":
                    if (guideType == 1)
                        VideoPath = ConfigFileManager.AppWorkPath + "\\File\\Video\\plan_cn.mp4";
                    else
                        VideoPath = ConfigFileManager.AppWorkPath + "\\File\\Video\\play_cn.mp4";
                    break;
                case "JP":
                    if (guideType == 1)
                        VideoPath = ConfigFileManager.AppWorkPath + "\\File\\Video\\plan_jp.mp4";
                    else
                        VideoPath = ConfigFileManager.AppWorkPath + "\\File\\Video\\play_jp.mp4";
                    break;
                default:
                    if (guideType == 1)
                        VideoPath = ConfigFileManager.AppWorkPath + "\\File\\Video\\plan_en.mp4";
                    else
                        VideoPath = ConfigFileManager.AppWorkPath + "\\File\\Video\\play_en.mp4";
                    break;
                #endregion
            }
           
        }
    }
}
