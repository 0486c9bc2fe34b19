using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// V mode's cloud platform page: a link to the cloud portal (MidaVelViewModel).
    /// </summary>
    public partial class UC_MidaVel : UserControl
    {
        public UC_MidaVel()
        {
            InitializeComponent();
        }
    }
}
