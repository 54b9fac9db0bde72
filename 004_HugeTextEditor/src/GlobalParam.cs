/*
 * Shares one Font program-wide through a static field that is null until assigned.
 */
using System.Drawing;

namespace HugeTextEditor
{
    public static class GlobalParam
    {
        public static Font font;
    }
}
