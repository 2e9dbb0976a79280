/*
 * Acts as the maintenance item that the host domain drives. On construction it loads the
 * setting-mode tree from ItemInfoData and pre-fills an alternate request for every small level
 * under MODE_2 with the TYPE_2 layout. The host must attach a domain model with AttachDomainModel
 * before GetItemView or SettingCompleted run, since both reach that model through IQuery.
 * GetItemView creates and keeps a BackupItemModel per item info. That item calls SettingCompleted
 * back when its backup tool exits or the extender closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dradevio.Consoles.Domains.Interfaces.MaintenanceDomain;
using Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain;
using Dradevio.Platform.Frameworks.Views;
using Dradevio.Platform.Frameworks.Interfaces;
using Dradevio.Platform.CommonResources.PluginBases;
using Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.Core;
using Dradevio.Consoles.Domains.Datas.SystemConfigDomain;
using Dradevio.Consoles.Domain.Interfaces.MaintenanceDomain;
using SettingMode = Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.Core.SettingMode;

namespace Dradevio.Consoles.Domains.Extenders.BackupDomainExtender.Model
{
    public class BackupDomainExtenderModel : IMaintenanceItem, IDomainExtender
    {

        /// <summary>
        /// 設定モードリスト
        /// </summary>
        private List<SettingMode> _listSettingMode;

        /// <summary>
        /// アイテム情報データ
        /// </summary>
        private ItemInfoData _ItemInfoData;

        /// <summary>
        /// メンテナンスドメイン・本メンテナンスアイテムDEのインスタンス
        /// </summary>
        private DomainExtenderBase _extenderBase;

        private IPasswordData _sysConfigInterface;

        /// <summary>
        /// Filled by AttachDomainModel through the backing field. GetItemView and SettingCompleted
        /// both need it to be non-null and to implement IQuery.
        /// </summary>
        public IDomainModel DomainModel
        {
            get
            {
                return _domainModel;
            }
            set
            {
                _domainModel = value;
            }
        }

        public IPasswordData SysConfigInterface
        {
            get
            {
                return _sysConfigInterface;
            }
            set
            {
                _sysConfigInterface = value;
            }
        }

        /// <summary>
        /// ViewModel格納List
        /// </summary>
        private List<BackupItemModel> ItemViewModelList = null;

        /// <summary>
        /// Info格納List
        /// </summary>
        private List<IItemInfo> ItemInfoList = null;

        private IDomainModel _domainModel = null;


        /// <summary>
        /// SystemConfigInterface
        /// </summary>
        private IPasswordManage instance = null;

        /// <summary>
        /// All file reading and request building happen here, up front. An unreadable or malformed
        /// ItemInfoList.xml, or a level ID that is not hex, makes construction throw.
        /// </summary>
        public BackupDomainExtenderModel(DomainExtenderBase extenderBase)
        {
            _extenderBase = extenderBase;
            ItemInfoList = new List<IItemInfo>();
            ItemViewModelList = new List<BackupItemModel>();
            _ItemInfoData = new ItemInfoData();
            // Keeps the very list object ItemInfoData returns, so the edits
            // FormatSettingRequestMessage makes below land in that same tree.
            _listSettingMode = _ItemInfoData.GetItemInfo();

            // Must come after _listSettingMode is filled, because it walks that list.
            FormatSettingRequestMessage();
        }

        #region IMaintenanceItem メンバ

        /// <summary>
        /// Only stores the model and always reports success.
        /// </summary>
        public bool AttachDomainModel(IDomainModel domainModel)
        {
            _domainModel = domainModel;
            return true;
        }

        /// <summary>
        /// Reports success without clearing the stored model.
        /// </summary>
        public bool DetachDomainModel(IDomainModel domainModel)
        {
            return true;
        }

        public Type[] GetRequireCategoryInterface()
        {
            List<Type> requireInterface = new List<Type>();

            requireInterface.Add(typeof(IMaintenanceDomainMessageManageInterface));

            return requireInterface.ToArray();
        }

        /// <summary>
        /// Returns false, so callers should not call GetPluginBaseView, which throws
        /// NotSupportedException.
        /// </summary>
        public bool HasPluginBaseView()
        {
            return false;
        }

        public PluginBaseView GetPluginBaseView()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each call adds a new view model and its info to the two lists, with no duplicate check,
        /// and returns null rather than a view. The BackupItemModel constructor links itself to the
        /// info and asks the attached domain model for the password, so AttachDomainModel must
        /// already have run.
        /// </summary>
        public PluginBaseView GetItemView(IItemInfo iteminfo)
        {
            BackupItemModel viewModel = new BackupItemModel(iteminfo, this);
            ItemInfoList.Add(iteminfo);

            ItemViewModelList.Add(viewModel);

            return null;
        }

        #endregion

        #region 設定済み処理を求める

        /// <summary>
        /// 設定要求データを作成する。
        /// </summary>
        private void FormatSettingRequestMessage()
        {
            // Only entries whose mode is MODE_2 and whose layout is TYPE_2 get requests; all other
            // entries are left untouched.
            foreach (SettingMode settingMode in _listSettingMode)
            {
                
                    // Converts the loaded Mode and Type values to the interface enums through
                    // their string form, so a name not defined in those enums makes Enum.Parse
                    // throw ArgumentException.
                    if ((Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.SettingMode)Enum.Parse(typeof(Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.SettingMode), settingMode.Mode.ToString()) == Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.SettingMode.MODE_2
                        && (Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.LayoutType)Enum.Parse(typeof(Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.LayoutType), settingMode.Type.Type.ToString()) == Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.LayoutType.TYPE_2)
                    {
                        foreach (LargeLevel objLargeLevel in settingMode.Type.ListLargeLevel)
                        {
                            // Substring(2) drops the first two characters and the rest is read as
                            // hex, so an ID of "0x1A" gives 26. An ID shorter than two characters
                            // makes Substring throw, and non-hex digits make the conversion throw.
                            var uiLargeLevelID = Convert.ToUInt32(objLargeLevel.LargeLevelID.Substring(2), 16);

                            foreach (MidLevel objMidLevel in objLargeLevel.MidLevelList)
                            {
                                var uiMiddleLevelID = Convert.ToUInt32(objMidLevel.MiddleLevelID.Substring(2), 16);
                                foreach (SmallLevel objSmallLevel in objMidLevel.SmallLevelList)
                                {
                                    var uiSmallLevelID = Convert.ToUInt32(objSmallLevel.SmallLevelID.Substring(2), 16);
                                    // Marks the small level with Send and attaches a request built
                                    // from the three parsed IDs.
                                    objSmallLevel.SendAlternateRequest = SendAlternativeRequest.Send;
                                    // The request targets level 2 by the large ID with middle 0,
                                    // and selects the small level by its full large, middle and
                                    // small triple. For "0x01", "0x02" and "0x03" that gives
                                    // target (1, 0) and selection (1, 2, 3). No ID lists are set,
                                    // and TargetIDNum still works because it returns 0 for TYPE_2.
                                    objSmallLevel.AlternateRequestData = new SettingRequestData()
                                    {
                                        SettingMode = Dradevio.Consoles.Domains.Datas.SystemConfigDomain.SettingMode.MODE_2,
                                        LayoutType = Dradevio.Consoles.Domains.Datas.SystemConfigDomain.LayoutType.TYPE_2,
                                        TargetLevel = 2,
                                        TargetLevelID = new TargetLevelID()
                                        {
                                            LargeLevel = uiLargeLevelID,
                                            MiddleLevel = 0,
                                        },
                                        SelectLevel = SelectLevel.SMALL,
                                        SelectLevelID = new SelectLevelID()
                                        {
                                            LargeLevel = uiLargeLevelID,
                                            MiddleLevel = uiMiddleLevelID,
                                            SmallLevel = uiSmallLevelID,
                                        }
                                    };
                            }
                        }
                    }
                }




            }
        }
        #endregion




        /// <summary>
        /// Returns a new list holding the same SettingMode objects, so callers see the requests
        /// prepared in the constructor. Matching here converts Mode and Type by numeric value with
        /// Enum.ToObject, unlike the name-based Enum.Parse used when building requests.
        /// </summary>
        public List<SettingMode> GetItemInfo(
Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.SettingMode settingMode,
Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.LayoutType layoutType)
        {
            return _listSettingMode.Where(c => (Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.SettingMode)Enum.ToObject(typeof(Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.SettingMode), c.Mode) == settingMode
                && (Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.LayoutType)Enum.ToObject(typeof(Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.LayoutType), c.Type.Type) == layoutType).ToList();
        }

        /// <summary>
        /// Reaches the tile-style layout interface through the attached domain model. If no model
        /// was attached, or the model does not implement IQuery, this throws before
        /// SettingCompleted(0, 0) is sent.
        /// </summary>
        public void SettingCompleted()
        {
            // タイルスタイルレイアウト管理IF取得
            ITileStyleLayoutManage objTileStyleIf = ((IQuery)DomainModel).QueryInterface<ITileStyleLayoutManage>();
          
            // Reached both when the backup tool exits and when the extender closes, so it can run
            // more than once per item.
            objTileStyleIf.SettingCompleted(0, 0);

        }



    }
}
