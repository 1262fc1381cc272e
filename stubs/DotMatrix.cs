// Stand-in for the Leguar.DotMatrix display package, which cannot be had here. Written from this
// project's callers: the controller runs each text command at once and the display keeps the
// text it shows.
using UnityEngine;

namespace Leguar.DotMatrix
{
    public abstract class AbsCmd
    {
        internal abstract void Executa(DotMatrix display);
    }

    public class TextCommand : AbsCmd
    {
        readonly string texto;

        public TextCommand(string text)
        {
            texto = text;
        }

        internal override void Executa(DotMatrix display) => display.texto = texto;
    }

    public class Controller
    {
        readonly DotMatrix display;

        internal Controller(DotMatrix display)
        {
            this.display = display;
        }

        /// <summary>A null command is ignored.</summary>
        public void AddCommand(AbsCmd command) => command?.Executa(display);
    }

    public class DotMatrix : MonoBehaviour
    {
        internal string texto = "";
        Controller controlador;

        /// <summary>The text the display shows now.</summary>
        public string TextoMostrado => texto;

        public Controller GetController() => controlador ?? (controlador = new Controller(this));
    }
}
