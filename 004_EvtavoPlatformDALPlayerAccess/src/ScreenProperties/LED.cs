/*
 * Plain data holders describing LED screen hardware: a color temperature value serialized through
 * DataContract, a model's name with pixel and count figures, a screen configuration built around a
 * model name and a LineOrder, and per-position temperature entries. None of them checks its input,
 * and all their fields stay public and mutable.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
    [DataContract]
    public class ModelColorTemperature
    {
        /// <summary>
        /// Only members marked DataMember are written by the DataContract serializers, and this one
        /// appears under the key colorTemperature rather than Value.
        /// </summary>
        [DataMember(Name = "colorTemperature")]
        public int Value { get; set; }
    }

    //控制板号对应的Model名字及像素点，顺序很重要，需要按照协议文档对应，以方便添加后面的控制板而不用修改原来的代码
    public class LEDModelDescription
    {
        public string ModelName;
        public int XPixel;
        public int YPixel;
        public int XCount;
        public int YCount;
        public LEDModelDescription(string name, int xPixel, int yPixel, int xcount, int ycount)
        {
            ModelName = name;
            XPixel = xPixel;
            YPixel = yPixel;
            XCount = xcount;
            YCount = ycount;
        }

        public LEDModelDescription()
        {
        }
    }
    public class LineOrder
    {
        public int type;
    }

    public class LEDScreenConfiguration
    {
        public string ModelName;
        public int XCount;
        public int YCount;
        public int MaxCount;
        public LineOrder LineOrder;

        public LEDScreenConfiguration(string modelName, int xCount, int yCount, int maxCount, LineOrder lineOrder)
        {
            ModelName = modelName;
            XCount = xCount;
            YCount = yCount;
            MaxCount = maxCount;
            LineOrder = lineOrder;
        }

        /// <summary>
        /// Chains to the full constructor, so ModelName and LineOrder start as null and every count
        /// as 0 until the caller sets them.
        /// </summary>
        public LEDScreenConfiguration() : this(null, 0, 0, 0, null)
        {
        }
    }

    public class ModelTemperatureDescription
    {
        public int X;
        public int Y;
        public int FTemperature;
    
        public ModelTemperatureDescription(int x, int y, int ftemperature)
        {
            X = x;
            Y = y;
            FTemperature = ftemperature;
        }

        public ModelTemperatureDescription()
        {
        }
    }
}
