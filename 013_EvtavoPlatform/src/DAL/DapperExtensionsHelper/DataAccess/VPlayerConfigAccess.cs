/*
 * Binds DataAccessBase to the player Config model. Its constructor sets the inherited
 * SQLConnectString to the full path of a database file in a fixed subfolder of the current user's
 * roaming application-data folder.
 */
using Evtavo.Platform.Model.DBModel.VPlayer;
using Evtavo.Platform.Model.DBModel;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using System;


namespace Evtavo.Platform.DAL.DapperExtensionsHelper.DataAccess
{
    public class VPlayerConfigAccess: Model.Dal.DapperExtensionsHelper.DataAccessBase<Model.DBModel.VPlayer.Config>
    {
        public VPlayerConfigAccess()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" +"TalreRex" + "\\" + "VPlayer" + "\\" + "db"
                + "\\" + "novaconfigdatabase.db";
            SQLConnectString = path;
        }
    }
}
