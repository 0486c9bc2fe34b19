/*
 * Public input to UpgradeManger.UpgradeSoftware: the upgrade source, the package tasks and whether
 * the package is local. TransferData turns it into the request payload.
 */
using System;
using System.Collections.Generic;
using Evtavo.Platform.DAL.Player.Access.Model;

namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    public class UpgradeParameter
    {
        public TaskSource Source;
        /// <summary>
        /// The empty default is replaced by whatever the constructor gets. Passing null leaves
        /// Tasks null, and the upgrade call then fails as an invalid parameter.
        /// </summary>
        public List<Tasks> Tasks = new List<Tasks>();
        public bool isLocal = true;

        public UpgradeParameter(TaskSource source, List<Tasks> tasks, bool islocal)
        {
            this.Source = source;
            this.Tasks = tasks;
            this.isLocal = islocal;
        }

        /// <summary>
        /// isLocal stays true (the package is on this computer).
        /// </summary>
        public UpgradeParameter(TaskSource source, List<Tasks> tasks)
            : this(source, tasks, true)
        {
        }
    }

    public class TaskSource
    {
        /// <summary>
        /// 升级源的平台类型
        /// </summary>
        public PlantformType Type = PlantformType.NovaPlanform;
        /// <summary>
        /// 升级源的终端类型
        /// </summary>
        public Terminal TerminalType = Terminal.ComputerTerminal;
        /// <summary>
        /// The default Type and TerminalType apply only when this parameterless constructor is
        /// used.
        /// </summary>
        public TaskSource() { }
        public TaskSource(PlantformType plantformType, Terminal terminalType)
        {
            Type = plantformType;
            TerminalType = terminalType;
        }
    }
}
