/*
 * Keeps one shared instance and computes a randomly placed text-box layout sized to fit inside a
 * given screen.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using System;

namespace Evtavo.Platform.BLL.ModelBLL
{
    public class PlaylistTmpBLL
    {
        #region 单例
        private static PlaylistTmpBLL _instance = null;

        private PlaylistTmpBLL()
        {
        }

        public static PlaylistTmpBLL GetInstance(string tableName = null)
        {
            if (_instance == null)
            {
                _instance = new PlaylistTmpBLL();
            }
            return _instance;
        }
        
        #endregion
        public void AddTmp(string TmpKey, int screenW, int ScreenH)
        {
            switch (TmpKey)
            {
                case "1":
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Offsets are drawn below a fifth of each screen dimension and the box takes up to four
        /// fifths, with x and width capped at 256 and y and height at 80, so the box stays on
        /// screen. XMax and YMax are the room left after the box; WMax and HMax are the full screen
        /// size. For 1920×1080: x is 0–256, y is 0–80, the box is "256"×"80", XMax is 1664 and YMax
        /// is 1000.
        /// </summary>
        public layout TextLayout(int width,int height)
        {
            var textlayout = new layout();

            textlayout.screenHeight = height;
            textlayout.screenWidth = width;
            
            // A dimension below 5 gives Next(0, 0), which returns 0, so the offset is 0.
            var x = new Random().Next(0, width/5);
            var y = new Random().Next(0, height/5);
            textlayout.x = (x > 256 ? 256 : x).ToString();
            textlayout.y = (y > 80 ? 80 : y).ToString();
            textlayout.width = (width * 4 / 5 > 256 ? "256" : (width * 4 / 5).ToString());
            textlayout.height = (height * 4 / 5 > 80 ? "80" : (height * 4 / 5).ToString());
            textlayout.XMax = Convert.ToInt32(textlayout.screenWidth - Convert.ToInt32(textlayout.width));
            textlayout.YMax = Convert.ToInt32(textlayout.screenHeight - Convert.ToInt32(textlayout.height));
            textlayout.WMax = Convert.ToInt32(textlayout.screenWidth - 0);
            textlayout.HMax = Convert.ToInt32(textlayout.screenHeight-0);

            return textlayout;
        }
    }
}
