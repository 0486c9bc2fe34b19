/*
 * Self-test dialog: the constructor creates an EquipmentSelfTestViewModel with this window and a
 * ScreenProtoModel, then publishes the window through GlobalVariable.EquipmentSelfTestWindow. The
 * window offers an endless spin of the NormalTesting image, a faster spin of one of four tip
 * images, matching stop methods, and closing. Each stop method acts only on the storyboard created
 * by the latest matching rotate call, so that rotate call must come first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using Evtavo.Platform.BLL.Screen;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalMonitor
{
    /// <summary>
    /// 自检弹窗
    /// </summary>
    public partial class EquipmentSelfTestWindow : Window,IViewInteraction
    {
        /// <summary>
        /// Storyboard for the NormalTesting spin; it is null until RotateImage runs and is replaced
        /// on every call.
        /// </summary>
        Storyboard rotationStoryboard = null;
        /// <summary>
        /// Storyboard for the tip image spin; each RotateCheckImage call replaces it, and
        /// StopRotataCheckImage stops only the one held here.
        /// </summary>
        Storyboard rotation = null;
        public EquipmentSelfTestWindow(ScreenProtoModel sc)
        {
            InitializeComponent();
            this.DataContext = new EquipmentSelfTestViewModel(this,sc);
            Platform.Global.GlobalVariable.EquipmentSelfTestWindow = this;
        }
        public void RotateImage()
        {

            rotationStoryboard = new Storyboard();
            // One full turn from 0 to 360 degrees every 2 seconds, repeated forever. The target
            // needs a RotateTransform as its RenderTransform, or the property path cannot resolve.
            DoubleAnimation myDoubleAnimation = new DoubleAnimation(0, 360, TimeSpan.FromSeconds(2));
            myDoubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
            Storyboard.SetTarget(myDoubleAnimation, NormalTesting);
            Storyboard.SetTargetProperty(myDoubleAnimation, new PropertyPath("(UIElement.RenderTransform).(RotateTransform.Angle)"));
            rotationStoryboard.Children.Add(myDoubleAnimation);
            rotationStoryboard.Begin();
        }
        public void RotateCheckImage(int moduleId)
        {
            rotation = new Storyboard();
            // Tip images spin twice as fast, one turn per second.
            DoubleAnimation myDoubleAnimation = new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1));
            myDoubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
            // moduleId 1, 2 and 3 select the first three tip images; any other value, including 0
            // or a negative, selects the fourth.
            if (moduleId == 1)
            {
                Storyboard.SetTarget(myDoubleAnimation, TipsPictureOne);
            }
            else if (moduleId == 2)
            {
                Storyboard.SetTarget(myDoubleAnimation, TipsPictureTwo);
            }
            else if (moduleId == 3)
            {
                Storyboard.SetTarget(myDoubleAnimation, TipsPictureThree);
            }
            else
            {
                Storyboard.SetTarget(myDoubleAnimation, TipsPictureFour);
            }
            Storyboard.SetTargetProperty(myDoubleAnimation, new PropertyPath("(UIElement.RenderTransform).(RotateTransform.Angle)"));
            rotation.Children.Add(myDoubleAnimation);
            rotation.Begin();
        }
        public void StopRotataImage()
        {
            // Throws a NullReferenceException if RotateImage has not run yet.
            rotationStoryboard.Stop();
        }
        public void StopRotataCheckImage()
        {
            // Throws a NullReferenceException if RotateCheckImage has not run yet.
            rotation.Stop();
        }
        public void CloseWindow()
        {
            this.Close();
        }

    }
}
