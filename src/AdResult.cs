/*
 * Lists the outcomes an ad request can report, from failures such as no internet or a bad token to
 * view, click and close results.
 */
using UnityEngine;
using System;

#region Enum -----------------------------------------------------------------------------------
public enum AdResult
{
    NO_INTERNET_ACSSES,

    BAD_TOKEN_USED,

    NO_AD_READY,

    INTERNAL_ERROR,

    AD_AVAILABLE,
    AD_VIEWED_COMPLETELY,
    AD_CLICKED,
    AD_IMAGE_CLOSED,
    AD_VIDEO_CLOSED_AFTER_FULL_VIEW,
    AD_VIDEO_CLOSED_ON_VIEW,
    LOAD_ERROR_STATUS,
}
#endregion
