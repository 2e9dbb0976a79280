// Stands in for the operator console's platform framework: only the types and members that the
// plug-in and the console host call.
using System;
using Dradevio.Platform.CommonResources.PluginBases;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Infos;
using Dradevio.Platform.Frameworks.Interfaces;

namespace Dradevio.Platform.Frameworks.Interfaces
{
    public interface IQuery
    {
        T QueryInterface<T>();
    }

    /// <summary>
    /// A loaded plug-in; the console delivers its messages through this interface.
    /// </summary>
    public interface IPlugin : IPluginCreator
    {
        ReceiveMessageResult OnEditMessageRcvd(IPlugin sender, IMessage message, MessageKind messageKind, MessageResultInfo resultInfo, PluginBase.ReceiveMethod method);
    }

    public interface IPlatformAccessor
    {
        ILog GetLog();
    }

    public interface ILog
    {
        void Debug(string message);
    }

    public interface IDomainModel
    {
    }

    public interface IDomainExtender
    {
    }

    public interface IMessage
    {
    }

    public enum MessageKind
    {
        EDIT,
    }

    public class MessageResultInfo
    {
    }

    public enum ReceiveMessageResult
    {
        GOT,
    }
}

namespace Dradevio.Platform.Frameworks.Creators
{
    public interface IPluginCreator
    {
        string GetAutherName();
        string GetDescription();
        string GetOfficialName();
        string GetVersion();
    }

    public interface IDomainExtenderCreator
    {
        DomainExtenderInstanceInfo[] GetDomainExtenderInstanceInfo(IDomainModel domainExtenderModel, DomainExtenderOption option);
        DomainExtenderFeatureInfo[] GetDomainExtenderFeatureInfo();
        IDomainExtender GetDomainExtender(DomainExtenderInstanceInfo domainExtenderInfo, IDomainModel domainModel);
    }
}

namespace Dradevio.Platform.Frameworks.Infos
{
    public class DomainExtenderOption
    {
    }

    public class DomainExtenderInstanceInfo
    {
        public DomainExtenderInstanceInfo(string name, int index, bool enabled)
        {
            Name = name;
            Index = index;
            Enabled = enabled;
        }

        public string Name { get; }
        public int Index { get; }
        public bool Enabled { get; }
    }

    public class DomainExtenderFeatureInfo
    {
        public DomainExtenderInstanceInfo DomainExtenderInstanceInfo { get; set; }
        public DomainExtenderSupportedInfo DomainExtenderSupportedInfo { get; set; }
    }

    public class DomainExtenderSupportedInfo
    {
        public DomainExtenderSupportedInfo(string domainName, Type[] requireDomainInterface, Type[] optionDomainInterface, Type supplyInterface)
        {
            DomainName = domainName;
            RequireDomainInterface = requireDomainInterface;
            SupplyInterface = supplyInterface;
        }

        public string DomainName { get; }
        public Type[] RequireDomainInterface { get; }
        public Type SupplyInterface { get; }
    }
}

namespace Dradevio.Platform.Frameworks.Views
{
    public class PluginBaseView
    {
    }
}

namespace Dradevio.Platform.CommonResources.PluginBases
{
    public enum PluginInitializeResult
    {
        SUCCESS,
    }

    public abstract class PluginBase
    {
        public enum ReceiveMethod
        {
            SYNC,
        }
    }

    /// <summary>
    /// Base of a domain extender plug-in; the console hands in its platform before Initialize.
    /// </summary>
    public abstract class DomainExtenderBase : IDomainExtenderCreator
    {
        protected IPlatformAccessor platform;

        public void SetPlatform(IPlatformAccessor platformAccessor)
        {
            platform = platformAccessor;
        }

        public virtual PluginInitializeResult Initialize()
        {
            return PluginInitializeResult.SUCCESS;
        }

        public virtual PluginInitializeResult InitializeEnd()
        {
            return PluginInitializeResult.SUCCESS;
        }

        public abstract IPlugin GetPlugin();
        public abstract DomainExtenderInstanceInfo[] GetDomainExtenderInstanceInfo(IDomainModel domainExtenderModel, DomainExtenderOption option);
        public abstract DomainExtenderFeatureInfo[] GetDomainExtenderFeatureInfo();
        public abstract IDomainExtender GetDomainExtender(DomainExtenderInstanceInfo domainExtenderInfo, IDomainModel domainModel);
    }
}
