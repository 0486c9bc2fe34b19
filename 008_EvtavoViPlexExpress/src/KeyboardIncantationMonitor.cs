using System.Collections.Generic;
using System.Windows.Forms;

namespace Evtavo.ViPlex.Express
{
    /// <summary>Raised when an incantation's keys have been typed in order.</summary>
    public delegate void IncantationReport(IIncantation incantation);

    /// <summary>A key sequence the monitor watches for.</summary>
    public interface IIncantation
    {
        event IncantationReport IncantationCantillatedReport;

        void Append(Keys key);
    }

    /// <summary>
    /// Watches the keys typed in a window for hidden words (MainWindow's DEBUGMODE, SELFTEST and the
    /// public-net word); each incantation reports when its keys arrive in order.
    /// </summary>
    public class KeyboardIncantationMonitor
    {
        private readonly List<IIncantation> _incantations = new List<IIncantation>();

        public IIncantation NewIncantation()
        {
            return new KeysIncantation();
        }

        public void AddIncantation(IIncantation incantation)
        {
            _incantations.Add(incantation);
        }

        public void Append(Keys key)
        {
            foreach (IIncantation incantation in _incantations)
            {
                incantation.Append(key);
            }
        }

        public class KeysIncantation : IIncantation
        {
            private readonly List<Keys> _keys = new List<Keys>();
            private int _matched;

            public event IncantationReport IncantationCantillatedReport;

            public void AddKey(Keys key)
            {
                _keys.Add(key);
            }

            /// <summary>A wrong key starts the word over; it may itself be the word's first key.</summary>
            public void Append(Keys key)
            {
                _matched = _keys[_matched] == key ? _matched + 1 : (_keys[0] == key ? 1 : 0);
                if (_matched == _keys.Count)
                {
                    _matched = 0;
                    IncantationCantillatedReport?.Invoke(this);
                }
            }
        }
    }
}
