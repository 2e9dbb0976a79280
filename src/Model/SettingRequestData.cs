/*
 * Carries one setting request: its mode, layout, target level and target ID, optional lists of
 * large and middle IDs, and the selected level with its ID. Every member is a plainly stored value
 * except TargetIDNum, which derives a count from the layout, the target level and one of the two
 * lists. FormatSettingRequestMessage builds these objects for MODE_2, TYPE_2 small levels and sets
 * neither list.
 */
using System.Collections.Generic;
using Dradevio.Consoles.Domains.Datas.SystemConfigDomain;

namespace Dradevio.Consoles.Domains.Extenders.BackupDomainExtender.Model
{
    /// <summary>
    /// 設定要求データ
    /// </summary>
    /// <remarks>
    /// 代替要求データのデータフォーマット化クラス。
    /// </remarks>
    public class SettingRequestData : ISettingRequestData
    {
        /// <summary>
        /// 設定モード
        /// </summary>
        private SettingMode _settingMode;

        /// <summary>
        /// レイアウトタイプ
        /// </summary>
        private LayoutType _layoutType;

        /// <summary>
        /// 対象レベル
        /// </summary>
        private int _targetLevel;

        /// <summary>
        /// 対象レベルのID
        /// </summary>
        private ITargetLevelID _targetLevelID;

        /// <summary>
        /// 大項目レベルID
        /// </summary>
        private List<uint> _listLargeLevelID;

        /// <summary>
        /// 中項目レベルID
        /// </summary>
        private List<IMiddleLevelID> _listMiddleLevelID;

        /// <summary>
        /// 選択レベル
        /// </summary>
        private SelectLevel _selectLevel;

        /// <summary>
        /// 選択レベルのID
        /// </summary>
        private ISelectLevelID _selectLevelID;
        #region ISettingRequestData メンバ

        /// <summary>
        /// 大項目レベルのID番号群
        /// </summary>
        public List<uint> LargeLevelID
        {
            // Stays null unless assigned; TargetIDNum reads its Count under TYPE_1 at target level
            // 1.
            get
            {
                return _listLargeLevelID;
            }
            set
            {
                _listLargeLevelID = value;
            }
        }

        /// <summary>
        /// レイアウトのタイプ
        /// </summary>
        public LayoutType LayoutType
        {
            get
            {
                return _layoutType;
            }
            set
            {
                _layoutType = value;
            }
        }

        /// <summary>
        /// 中項目レベルのID番号群
        /// </summary>
        public List<IMiddleLevelID> MiddleLevelID
        {
            // Null until assigned; TargetIDNum counts it under TYPE_1 at target level 2.
            get
            {
                return _listMiddleLevelID;
            }
            set
            {
                _listMiddleLevelID = value;
            }
        }

        /// <summary>
        /// 選択レベル
        /// </summary>
        /// <remarks>
        /// 小項目、中項目のどちらを選択したかを示す。
        /// </remarks>
        public SelectLevel SelectLevel
        {
            get
            {
                return _selectLevel;
            }
            set
            {
                _selectLevel = value;
            }
        }

        /// <summary>
        /// 選択レベルのID番号
        /// </summary>
        /// <remarks>
        /// 小項目が選択された場合は小項目、中項目が選択された場合は中項目のIDとなる。
        /// </remarks>
        public ISelectLevelID SelectLevelID
        {
            // Which level numbers matter follows SelectLevel; the request builder uses SMALL and
            // fills all three.
            get
            {
                return _selectLevelID;
            }
            set
            {
                _selectLevelID = value;
            }
        }

        /// <summary>
        /// 設定モード
        /// </summary>
        public SettingMode SettingMode
        {
            get
            {
                return _settingMode;
            }
            // Stored as given; the request builder always sets MODE_2.
            set
            {
                _settingMode = value;
            }
        }

        /// <summary>
        /// 対象ID番号の個数
        /// </summary>
        public int TargetIDNum
        {
            get
            {
                // Counts only under TYPE_1: target level 1 gives the number of large IDs and level
                // 2 the number of middle IDs, so three large IDs at level 1 give 3. Any other
                // layout or level gives 0 without touching either list, which is why TYPE_2
                // requests report 0 even with null lists. Under TYPE_1 the matching list must be
                // set, or Count throws.
                if (_layoutType == LayoutType.TYPE_1 && _targetLevel == 1)
                    return _listLargeLevelID.Count;
                else if (_layoutType == LayoutType.TYPE_1 && _targetLevel == 2)
                    return _listMiddleLevelID.Count;
                else
                    return 0;
            }
        }

        /// <summary>
        /// 対象レベル
        /// </summary>
        public int TargetLevel
        {
            // Any int is accepted, but only 1 and 2 change what TargetIDNum returns.
            get
            {
                return _targetLevel;
            }
            set
            {
                _targetLevel = value;
            }
        }

        /// <summary>
        /// 対象レベルのID
        /// </summary>
        public ITargetLevelID TargetLevelID
        {
            get
            {
                return _targetLevelID;
            }
            set
            {
                _targetLevelID = value;
            }
        } 
        #endregion
    }
}
