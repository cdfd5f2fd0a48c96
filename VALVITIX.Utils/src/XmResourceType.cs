/*
 * Names Windows resource type IDs; each group type is its single type plus 11, giving 12 and 14.
 */
using System.IO.Compression;

namespace VALVITIX.Utils
{
    public enum XmResourceType
    {
        None = 0,
        Cursor = 1,
        Bitmap = 2,
        Icon = 3,
        Font = 8,
        RCData = 10,
        GroupCursor = Cursor + 11,
        GroupIcon = Icon + 11,
        Manifest = 24
    }
}
