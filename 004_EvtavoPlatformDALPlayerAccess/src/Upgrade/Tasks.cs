/*
 * Describes one upgrade package job: its package, version, size and MD5, how and when it runs,
 * whether to start afterwards, and where its source lies. Three constructors fill it. One takes a
 * list of time-window conditions, while the other two take a start-after-boot flag instead; the
 * third only reorders its arguments before delegating to the second. The type uses public fields
 * and has no parameterless constructor.
 */
using System;
using System.Collections.Generic;
namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    public class Tasks
    {
        /// <summary>
        /// 是自动升级还是手动升级
        /// </summary>
        public PackageType PackageType = PackageType.AUTO;
        /// <summary>
        /// 升级包版本
        /// </summary>
        public String Version;

        /// <summary>
        /// 升级执行类型,及时升级、计划任务、指定时间升级
        /// </summary>
        public ExecutionType ExecutionType = ExecutionType.IMMEDIATELY;

        /// <summary>
        /// 升级包大小
        /// </summary>
        public long Size;
        /// <summary>
        /// 升级包MD5值
        /// </summary>
        public string Md5;
        /// <summary>
        /// Every constructor assigns PackageType, ExecutionType and this field, so their initial
        /// values never survive construction.
        /// </summary>
        public UpdateType UpdataType = UpdateType.UPDATE;

        public bool StartupAfterInstalled = false;
        /// <summary>
        /// Only the second and third constructors set this; the conditions constructor leaves it
        /// false.
        /// </summary>
        public bool StartupAfterBoot = false;

        /// <summary>
        /// Only the conditions constructor sets this; the other two leave it null, so readers must
        /// handle null.
        /// </summary>
        public List<UpDateConditions> Conditions;
        public string SourcePath;

        public Tasks(PackageType packageType, String version, ExecutionType executionType, long size,
            String md5, UpdateType updataType, bool startupAfterInstalled,
            List<UpDateConditions> conditions, string sourcePath)
        {
            this.PackageType = packageType;
            Version = version;
            this.ExecutionType = executionType;
            Size = size;
            Md5 = md5;
            UpdataType = updataType;
            StartupAfterInstalled = startupAfterInstalled;
            Conditions = conditions;
            SourcePath = sourcePath;
        }

        public Tasks(PackageType packageType, String version, ExecutionType executionType, long size,
            String md5, UpdateType updataType, bool startupAfterInstalled, bool startupAfterBoot,
            String sourcePath)
        {
            this.PackageType = packageType;
            Version = version;
            this.ExecutionType = executionType;
            Size = size;
            Md5 = md5;
            UpdataType = updataType;
            StartupAfterInstalled = startupAfterInstalled;
            StartupAfterBoot = startupAfterBoot;
            SourcePath = sourcePath;
        }

        /// <summary>
        /// Same as above with the path before the start-after-boot flag (the form 004 Installer and 018 UpgradeHelper call).
        /// </summary>
        public Tasks(PackageType packageType, String version, ExecutionType executionType, long size,
            String md5, UpdateType updataType, bool startupAfterInstalled, String sourcePath, bool startupAfterBoot)
            : this(packageType, version, executionType, size, md5, updataType, startupAfterInstalled, startupAfterBoot, sourcePath)
        {
        }
    }
}
