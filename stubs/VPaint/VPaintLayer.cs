// Stand-in for VPaint: a layer of painted vertex colours.
using System;

namespace Valkyrie.VPaint
{
    [Serializable]
    public class VPaintLayer
    {
    }
}
