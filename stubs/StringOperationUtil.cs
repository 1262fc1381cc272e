// Stand-in for the StringOperationUtil package, which cannot be had here. Written from this
// project's caller: OptimizedStringOperation.i starts a new text, + appends, and it turns into a
// string.
using System.Text;

namespace StringOperationUtil
{
    public class OptimizedStringOperation
    {
        readonly StringBuilder texto = new StringBuilder();

        public static OptimizedStringOperation i => new OptimizedStringOperation();

        public static OptimizedStringOperation operator +(OptimizedStringOperation s, object valor)
        {
            s.texto.Append(valor);
            return s;
        }

        public static implicit operator string(OptimizedStringOperation s) => s.texto.ToString();

        public override string ToString() => texto.ToString();
    }
}
