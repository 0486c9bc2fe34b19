/*
 * Rescales a playlist program to a new screen size. ChangeProgramSize derives horizontal and
 * vertical ratios from the old and new dimensions and stores the new size. It then passes every
 * widget container layout and widget layout on each scene's page to SetXywh. SetXywh records the
 * screen size on the layout, scales position and size by the ratios, and recomputes the layout's
 * maximum bounds.
 */
using System;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;

namespace Evtavo.ViPlex.Express.PlayList.PlayListHelper
{
    public static class ProgramHelper
    {
        public static void ChangeProgramSize(PlayListData playListModel, double width, double height)
        {
            // Ratios must be taken before the old width and height are overwritten below; for
            // example, 1920x1080 to 960x540 gives 0.5 for both.
            var heightbizhi = height / playListModel.height;
            var offsetw = width / playListModel.width;
            playListModel.width = width;
            playListModel.height = height;
            foreach (var sceneData in playListModel.sceneItems)
            {
                foreach (var widgetContainerData in sceneData.page.widgetContainers)
                {
                    SetXywh(widgetContainerData.layout, width, height, offsetw, heightbizhi);
                }
                foreach (var widgetData in sceneData.page.widgets)
                {
                    SetXywh(widgetData.layout, width, height, offsetw, heightbizhi);
                }

            }
        }
        private static void SetXywh(layout layout, double width, double height, double offsetw, double offseth)
        {
            layout.screenHeight = height;
            layout.screenWidth = width;
            layout.XMax = Convert.ToInt32(layout.screenWidth);
            layout.YMax = Convert.ToInt32(layout.screenHeight);
            layout.WMax = Convert.ToInt32(layout.screenWidth);
            layout.HMax = Convert.ToInt32(layout.screenHeight);
            // Scales each coordinate, rounding to an integer string (Convert.ToInt32 rounds halves
            // to even); for example, x=100 at ratio 0.5 becomes "50".
            layout.Setxyzwh((Convert.ToInt32(Convert.ToDouble(layout.x) * offsetw).ToString().Replace(",", ".")),
                (Convert.ToInt32(Convert.ToDouble(layout.y) * offseth).ToString().Replace(",", ".")),
                (Convert.ToInt32(Convert.ToDouble(layout.width) * offsetw).ToString().Replace(",", ".")),
                (Convert.ToInt32(Convert.ToDouble(layout.height) * offseth).ToString().Replace(",", ".")));
            // Bounds come from the scaled values: with screen width 960, x 50 and width 480, XMax
            // is 480 and WMax is 910.
            layout.XMax = Convert.ToInt32(Math.Ceiling(layout.screenWidth - Convert.ToDouble(layout.width)));
            layout.YMax = Convert.ToInt32(Math.Ceiling(layout.screenHeight - Convert.ToDouble(layout.height)));
            layout.WMax = Convert.ToInt32(Math.Ceiling(layout.screenWidth - Convert.ToDouble(layout.x)));
            layout.HMax = Convert.ToInt32(Math.Ceiling(layout.screenHeight - Convert.ToDouble(layout.y)));
        }
    }
}
