using Evtavo.Platform.Model;
using System;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 简单气象
    ///</summary>
    [Serializable]
    public class Material_Simple_Weather
    {
		/// <summary>
		/// Every setting is a string, including refreshPeriod, so numeric values are stored as text
		/// and parsed by the consumer.
		/// </summary>
		private string _area;
		private string _temperatureunit;
		private string _regular;
		private string _effects;
		private string _refreshperiod;
		private string _textattributes;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Material_Simple_Weather"/> class.
		/// </summary>
	    public Material_Simple_Weather()
        {
        }	

        /// <summary>
        /// 数据城市区域
        /// </summary>
        public string area
        {
            set { _area = value; }
            get { return _area; }
        }
        /// <summary>
        /// 天气温度单位
        /// </summary>
        public string temperatureUnit
        {
            set { _temperatureunit = value; }
            get { return _temperatureunit; }
        }
        /// <summary>
        /// 显示正则  
        ///如：{地区}
        ///{采集时间}
        ///{实时温度}
        ///{实时风向}
        ///{实时风力}
        ///{实时风向角度}
        ///{最高温度}
        ///{最低温度}
        ///{能见度}
        ///{湿度}
        ///{PM2.5}
        ///{pm10}
        ///{O3}
        ///{citypm}
        ///{quality}
        ///{pm_desc}
        /// </summary>
        public string regular
        {
            // This is a template whose {placeholder} tokens, as listed in the existing doc, are
            // replaced with live weather fields. Unknown tokens are not rejected here.
            set { _regular = value; }
            get { return _regular; }
        }
        /// <summary>
        /// 图标  
        ///（1:晴
        ///2:阴
        ///3:多云
        ///4:阵雨
        ///5:雷阵雨
        ///6:雷阵雨伴有冰雹
        ///7:雨夹雪
        ///8:小雨
        ///9:中雨
        ///10:大雨
        ///11:暴雨
        ///12:大暴雨
        ///13:特大暴雨
        ///14:阵雪
        ///15:小雪
        ///16:中雪
        ///17:大雪
        ///18:暴雪
        ///19:雾
        ///20:冻雨
        ///21:沙尘暴
        ///22:小雨-中雨
        ///23:中雨-大雨
        ///24:大雨-暴雨
        ///25:暴雨-大暴雨
        ///26:大暴雨-特大暴雨
        ///27:小雪-中雪
        ///28:中雪-大雪
        ///29:大雪-暴雪
        ///30:浮尘
        ///31:扬沙
        ///32:强沙尘暴
        ///33:霾
        ///说明：
        ///{0}:url地址
        ///{1}：天气类型
        ///{2}：时间
        ///{3}：温度
        ///{4}：风向
        ///{5}：风力
        ///{6}：角度
        ///{7}：高温
        ///{8}：低温
        ///{9}：能见度
        ///{10}：湿度
        ///{11}：PM2.5
        ///{12}：PM10
        ///{13}:o3
        ///{14}:citypm
        ///{15}:quality
        ///{16}:pmdesc)
        /// </summary>
        public string effects
        {
            // Icon codes 1 to 33 map to weather types, and {0} through {16} index the fields
            // listed in the existing doc. Reordering those indices breaks any stored format
            // strings.
            set { _effects = value; }
            get { return _effects; }
        }
        /// <summary>
        /// 刷新周期(小时)
        /// </summary>
        public string refreshPeriod
        {
            // The unit is hours, unlike the RSS update period, which is in seconds. For example,
            // "2" means every two hours.
            set { _refreshperiod = value; }
            get { return _refreshperiod; }
        }
        /// <summary>
        /// 文字属性
        /// </summary>
        public string textAttributes
        {
            set { _textattributes = value; }
            get { return _textattributes; }
        }
        #endregion Model

    }
}
