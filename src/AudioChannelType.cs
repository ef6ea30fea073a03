/*
 * Three plain enums naming audio sub-item kinds, output channels and modes for picking sub-items;
 * none carries any logic.
 */
using UnityEngine;

public enum AudioSubItemType
{
    Clip, Item
}

public enum AudioChannelType
{
    Default, Music, Ambience
}

public enum AudioPickSubItemMode
{
    Disabled,
    Random,
    RandomNotSameTwice,
    Sequence,
    SequenceWithRandomStart,
    AllSimultaneously,
    TwoSimultaneously,
    StartLoopSequenceWithFirst,
    RandomNotSameTwiceOddsEvens
}
