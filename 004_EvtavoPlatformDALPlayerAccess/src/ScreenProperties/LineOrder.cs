/*
 * Mutable holder of a single integer type field, with an empty constructor.
 */
namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
    public class LineOrder
    { 
        public int type;
      
        public  LineOrder()
        {

        }
    }
}
