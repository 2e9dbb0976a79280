/*
 * Holds the large and middle level numbers that name a request's target.
 * FormatSettingRequestMessage sets the large ID from hex and leaves middle at 0.
 */
using Dradevio.Consoles.Domains.Datas.SystemConfigDomain;

namespace Dradevio.Consoles.Domains.Extenders.BackupDomainExtender.Model
{
    /// <summary>
    /// 対象レベルID
    /// </summary>
    /// <remarks>
    /// 対象レベルのIDフォーマット化クラス。
    /// </remarks>
    public class TargetLevelID : ITargetLevelID
    {
        /// <summary>
        /// 大項目レベル
        /// </summary>
        private uint _largeLevel;

        /// <summary>
        /// 中項目レベル
        /// </summary>
        private uint _middleLevel;
        #region ITargetLevelID メンバ

        /// <summary>
        /// 大項目レベル
        /// </summary>
        public uint LargeLevel
        {
            get
            {
                return _largeLevel;
            }
            // Values are stored without checks; an object that is never assigned reads back 0 for
            // both levels.
            set
            {
                _largeLevel = value;
            }
        }

        /// <summary>
        /// 中項目レベル
        /// </summary>
        public uint MiddleLevel
        {
            get
            {
                return _middleLevel;
            }
            set
            {
                _middleLevel = value;
            }
        } 
        #endregion
    }
}
