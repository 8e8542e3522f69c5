/*
 * Three mask kinds, valued zero to two in the listed order.
 */
using System;

namespace CommonUI.Util
{
    public enum MaskType
    {
     Any, Integer, Decimal
    }
}
