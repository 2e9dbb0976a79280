/*
 * Registers a backup item with the host's maintenance domain. The plugin reports its name and
 * version and advertises one feature tied to "MaintenanceDomain" and its required message
 * interface. When the host asks for the extender, it hands out a BackupDomainExtenderModel.
 * Initialize must run before any logging, because it fills the static Platform and Plugin slots
 * that every log call reads. QueryInterface lets the host obtain this same object as a plugin
 * creator or as a domain extender creator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dradevio.Platform.Frameworks.Interfaces;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Infos;
using System.Diagnostics;
using Dradevio.Platform.CommonResources.PluginBases;
using Dradevio.Consoles.Domains.Extenders.BackupDomainExtender.Model;
using System.Reflection; 

namespace Dradevio.Consoles.Domains.Extenders.BackupDomainExtender
{
    public class BackupDomainExtender : DomainExtenderBase, IPlugin, IQuery
    {
        /// <summary>
        /// Holds the model from the most recent GetDomainExtender call; each call replaces it.
        /// </summary>
        private BackupDomainExtenderModel _domainModel;
        public BackupDomainExtender()
            : base()
        {
        }

        #region IPluginCreator Member

        public string GetAutherName()
        {
            return "DRADEVIO";
        }

        public string GetDescription()
        {
            return "BackupDomainExtender";
        }

        public string GetOfficialName()
        {
            return "BackupDomainExtender";
        }

        public string GetVersion()
        {
            // Read at call time from the version resource of the file this assembly was loaded
            // from, so it follows the built file rather than a constant.
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        /// <summary>
        /// Hands out this same object under either creator interface. Any other requested type
        /// yields default(T), which is null for interface types, so callers must check the result.
        /// </summary>
        public T QueryInterface<T>()
        {
            if (typeof(T).Equals(typeof(IPluginCreator)))
            {
                return (T)((IPluginCreator)this);
            }
            else if (typeof(T).Equals(typeof(IDomainExtenderCreator)))
            {
                return (T)((IDomainExtenderCreator)this);
            }
            return default(T);
        }

        #endregion

        #region DomainExtenderBase member

        /// <summary>
        /// Order matters here: Platform.Instance has to be set before the first Platform.Log call,
        /// since Log reads the stored accessor and would hit null otherwise.
        /// </summary>
        public override PluginInitializeResult Initialize()
        {
            //for Platform class.
            Platform.Instance = platform;
            // Publishes this object through the static Plugin slot, so code without a reference to
            // it can still reach the plugin.
            Plugin.Instance = this;

            //Initialize log.
            Platform.Log.Debug("Backup:Initialize:Start");

            Platform.Log.Debug("Backup:Initialize:End");

            // The base result is passed back unchanged; this override adds only the static setup
            // and the logging.
            return base.Initialize();
        }

        /// <summary>
        /// Logs entry and exit and answers GOT for every message, whatever its sender, kind or
        /// content.
        /// </summary>
        public ReceiveMessageResult OnEditMessageRcvd(IPlugin sender, IMessage message, MessageKind messageKind, MessageResultInfo resultInfo, PluginBase.ReceiveMethod method)
        {
            Platform.Log.Debug("Backup:OnEditMessageRcvd:Start");

           
            Platform.Log.Debug("Backup:OnEditMessageRcvd:End");
           
            

            return ReceiveMessageResult.GOT;
        }

        public override IPlugin GetPlugin()
        {
            return this;
        }


        /// <summary>
        /// Reports exactly one instance, named by GetOfficialName and built with the values 0 and
        /// true.
        /// </summary>
        public override DomainExtenderInstanceInfo[] GetDomainExtenderInstanceInfo(IDomainModel domainExtenderModel, DomainExtenderOption option)
        {
            List<DomainExtenderInstanceInfo> instanceInfoList = new List<DomainExtenderInstanceInfo>();

            DomainExtenderInstanceInfo backupDomainExtenderInstanceInfo = new DomainExtenderInstanceInfo(this.GetOfficialName(), 0, true);
            instanceInfoList.Add(backupDomainExtenderInstanceInfo);

            return instanceInfoList.ToArray();
        }


        /// <summary>
        /// Builds a single feature entry. It carries the same instance info as
        /// GetDomainExtenderInstanceInfo and a support record naming "MaintenanceDomain", the
        /// domain interface it requires, null as the third argument and IMaintenanceItem, which
        /// BackupDomainExtenderModel implements, as the last.
        /// </summary>
        public override DomainExtenderFeatureInfo[] GetDomainExtenderFeatureInfo()
        {
            List<DomainExtenderFeatureInfo> extenderFeatureInfo = new List<DomainExtenderFeatureInfo>();

            DomainExtenderFeatureInfo backupDEFeatureInfoInstance = new DomainExtenderFeatureInfo();

            DomainExtenderInstanceInfo backupDExtenderInstanceInfo = new DomainExtenderInstanceInfo(this.GetOfficialName(), 0, true);
            backupDEFeatureInfoInstance.DomainExtenderInstanceInfo = backupDExtenderInstanceInfo;

            List<Type> requireDomainInterface = new List<Type>();
            // The model's GetRequireCategoryInterface lists this same interface.
            requireDomainInterface.Add(typeof(Dradevio.Consoles.Domains.Interfaces.MaintenanceDomain.IMaintenanceDomainMessageManageInterface));

            DomainExtenderSupportedInfo supportedInfo = new DomainExtenderSupportedInfo("MaintenanceDomain", requireDomainInterface.ToArray(), null, typeof(Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.IMaintenanceItem));

            backupDEFeatureInfoInstance.DomainExtenderSupportedInfo = supportedInfo;

            extenderFeatureInfo.Add(backupDEFeatureInfoInstance);

            return extenderFeatureInfo.ToArray();
        }


        public override IDomainExtender GetDomainExtender(DomainExtenderInstanceInfo domainExtenderInfo, IDomainModel domainModel)
        {
            // A fresh model is built on every call, and its constructor reads ItemInfoList.xml, so
            // each call repeats that file load.
            _domainModel = new BackupDomainExtenderModel(this);
            return _domainModel;
        }

        public override PluginInitializeResult InitializeEnd()
        {
            return base.InitializeEnd();
        }
        #endregion

        #region internal class
        /// <summary>
        /// Process-wide static holder for the platform accessor. Every instance shares it, so the
        /// last Initialize call decides which accessor logging uses.
        /// </summary>
        internal static class Platform
        {
            private static IPlatformAccessor _platform = null;
            internal static IPlatformAccessor Instance
            {
                get { return _platform; }
                set { _platform = value; }
            }

            internal static ILog Log
            {
                // Fetches the log from the accessor on every access and throws
                // NullReferenceException if Instance has not been set yet.
                get { return _platform.GetLog(); }
            }
        }

        /// <summary>
        /// Static slot for the plugin object, filled by Initialize; like Platform, it is shared by
        /// every instance.
        /// </summary>
        internal static class Plugin
        {
            private static IPlugin _plugin = null;
            internal static IPlugin Instance
            {
                get { return _plugin; }
                set { _plugin = value; }
            }
        }

        #endregion
    }
}
