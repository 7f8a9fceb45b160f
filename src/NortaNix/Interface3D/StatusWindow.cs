/*
 * Declares an empty status window type in the Interface3D namespace.
 */
using UnityEngine;

namespace NortaNix.Interface3D
{
    public class StatusWindow
    {

    }
}
