/*
 * Serializable essence record whose only field is its index, _idx.
 */
using System;

[Serializable]
public class EssenceData
{
    public long _idx;
}
