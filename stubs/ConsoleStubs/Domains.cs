// Stands in for the operator console's domain interfaces and data types: only the types and
// members that the plug-in and the console host call.
using System.Collections.Generic;
using System.Xml.Serialization;
using Dradevio.Consoles.Domains.Datas.SystemConfigDomain;
using Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain;
using Dradevio.Platform.Frameworks.Views;

namespace Dradevio.Consoles.Domains.Interfaces.MaintenanceDomain
{
    public interface IMaintenanceDomainMessageManageInterface
    {
    }
}

namespace Dradevio.Consoles.Domain.Interfaces.MaintenanceDomain
{
    public interface IPasswordManage
    {
        string GetPassword();
    }

    public interface ITileStyleLayoutManage
    {
        void SettingCompleted(int first, int second);
    }
}

namespace Dradevio.Consoles.Domains.Datas.SystemConfigDomain
{
    // Its own XML type name, since ItemInfoList.xml's SettingMode element is another type.
    [XmlType("SettingModeValue")]
    public enum SettingMode
    {
        MODE_1 = 1,
        MODE_2 = 2,
    }

    public enum LayoutType
    {
        TYPE_1 = 1,
        TYPE_2 = 2,
    }

    public enum SelectLevel
    {
        MIDDLE,
        SMALL,
    }

    public interface ISettingRequestData
    {
        SettingMode SettingMode { get; }
        LayoutType LayoutType { get; }
        int TargetLevel { get; }
        ITargetLevelID TargetLevelID { get; }
        SelectLevel SelectLevel { get; }
        ISelectLevelID SelectLevelID { get; }
    }

    public interface ITargetLevelID
    {
        uint LargeLevel { get; }
        uint MiddleLevel { get; }
    }

    public interface ISelectLevelID
    {
        uint LargeLevel { get; }
        uint MiddleLevel { get; }
        uint SmallLevel { get; }
    }

    public interface IMiddleLevelID
    {
    }

    public interface IPasswordData
    {
    }
}

namespace Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain
{
    /// <summary>
    /// Same names and values as SystemConfigDomain.SettingMode.
    /// </summary>
    public enum SettingMode
    {
        MODE_1 = 1,
        MODE_2 = 2,
    }

    /// <summary>
    /// Same names and values as SystemConfigDomain.LayoutType.
    /// </summary>
    public enum LayoutType
    {
        TYPE_1 = 1,
        TYPE_2 = 2,
    }

    public interface IMaintenanceItem
    {
        bool AttachDomainModel(Platform.Frameworks.Interfaces.IDomainModel domainModel);
        bool DetachDomainModel(Platform.Frameworks.Interfaces.IDomainModel domainModel);
        System.Type[] GetRequireCategoryInterface();
        bool HasPluginBaseView();
        PluginBaseView GetItemView(IItemInfo iteminfo);
        List<Core.SettingMode> GetItemInfo(SettingMode settingMode, LayoutType layoutType);
    }

    public interface IItemInfo
    {
        IItemViewModel RelativeItemViewModel { get; set; }
    }

    public interface IItemViewModel
    {
        void PreparePage();
        bool ValidatePage();
        bool ReflectPage();
        void DeletePage();
        void CloseDomainExtender();
    }
}

namespace Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.Core
{
    /// <summary>
    /// Root of ItemInfoList.xml.
    /// </summary>
    public class ItemInfo
    {
        public List<SettingMode> SettingModeList { get; set; }
    }

    public class SettingMode
    {
        public Domains.Datas.SystemConfigDomain.SettingMode Mode { get; set; }
        public Layout Type { get; set; }
    }

    public class Layout
    {
        public LayoutType Type { get; set; }
        public List<LargeLevel> ListLargeLevel { get; set; }
    }

    public class LargeLevel
    {
        public string LargeLevelID { get; set; }
        public List<MidLevel> MidLevelList { get; set; }
    }

    public class MidLevel
    {
        public string MiddleLevelID { get; set; }
        public List<SmallLevel> SmallLevelList { get; set; }
    }

    /// <summary>
    /// A small item: the item the console opens through GetItemView.
    /// </summary>
    public class SmallLevel : IItemInfo
    {
        public string SmallLevelID { get; set; }
        public SendAlternativeRequest SendAlternateRequest { get; set; }

        [XmlIgnore]
        public ISettingRequestData AlternateRequestData { get; set; }

        [XmlIgnore]
        public IItemViewModel RelativeItemViewModel { get; set; }
    }

    public enum SendAlternativeRequest
    {
        NotSend,
        Send,
    }
}
