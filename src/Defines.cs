/*
 * Enums for sorting-layer order, label font and label size, each numbered from 0 in declaration
 * order.
 */
using UnityEngine;

public enum SORTING_LAYER
{
    DEFAULT,
    UI,
    POPUP,
    NOTIFICATION,
}

public enum LABEL_FONT
{
    PRIMARY,
    SECONDARY
}

public enum LABEL_SIZE
{
		SMALL,
		MEDIUM,
		LARGE
}
