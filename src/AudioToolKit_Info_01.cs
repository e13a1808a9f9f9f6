/*
 * Enums for how sub-items are picked and whether a sub-item is a clip or an item.
 */
using UnityEngine;

public enum AudioPickSubItemMode {
  Disabled,
  Random,
  RandomNotSameTwice,
  Sequence,
  SequenceWithRandomStart,
  AllSimultaneously,
  TwoSimultaneously,
  StartLoopSequenceWithFirst,
}

public enum AudioSubItemType {
  Clip,
  Item,
}
