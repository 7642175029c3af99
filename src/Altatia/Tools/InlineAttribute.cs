/*
 * Empty PropertyAttribute subclass, usable as a marker on serialized fields.
 */
using UnityEngine;

namespace Altatia.Tools
{
    public class InlineAttribute : PropertyAttribute
    {

    }
}
