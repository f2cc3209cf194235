/*
 * Holds advert display settings as plain int and string properties. Each property is backed by a
 * private field with no validation or change notification, so any value a caller assigns is stored
 * unchanged.
 */
namespace BN_Base.Model
{
    public class AdvertModel
    {
        // 显示区域
        private int _showArea;
        public int showArea { set { _showArea = value; } get { return this._showArea; } }


        private int _autoChangeInterval;
        public int autoChangeInterval { set { _autoChangeInterval = value; } get { return this._autoChangeInterval; } }

        // 是否自动播放
        private int _isAutoPass;
        public int isAutoPass { set { this._isAutoPass = value; } get { return this._isAutoPass; } }

        //特效时段类型
        private int _effectTimeType;
        public int effectTimeType { set { _effectTimeType = value; } get { return this._effectTimeType; } }


        //原图标的URL列表
        private string _adIcons;
        /// <summary>
        /// The class keeps this list as one string and does no splitting of its own.
        /// </summary>
        public string adIcons { set { _adIcons = value; } get { return this._adIcons; } }

        private string _storeId;
        public string storeId { set { _storeId = value; } get { return this._storeId; } }

    }
}
