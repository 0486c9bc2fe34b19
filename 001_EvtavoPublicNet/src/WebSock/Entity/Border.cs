/*
 * Border settings: thickness and corner radius kept as strings, a background colour, a numeric
 * style and an Effect.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Border
    {
        public string name;
        public string borderThickness;
        public string cornerRadius;
        public string backgroundColor;
        public int style;
        public Effect effect;
    }
}
