/*
 * Three states a chest slot can be in, aliased globally as SlotState; it is serializable so saved
 * slots can store it.
 */
global using SlotState = ChestSlotState;

[System.Serializable]
public enum ChestSlotState
{
    FREE,
    UNLOCKING,
    READY
}
