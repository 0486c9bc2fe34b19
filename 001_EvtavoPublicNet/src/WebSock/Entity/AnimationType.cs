/*
 * Transition effects for displayed content, identified by numeric code.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public enum AnimationType
    {
        /// <summary>
        /// Zero and one stand outside the blocks of sixteen used by the effect families below.
        /// </summary>
        NONE_RENDER = 0,
        RANDOM = 1,
        /// <summary>
        /// Codes are grouped in blocks of sixteen: 16 to 22 expand, 32 to 35 move and 48 to 53
        /// shrink, and each later family starts at the next multiple of 16, up to 240.
        /// </summary>
        LFET_EXPAND_IN = 16, 
        TOP_EXPAND_IN = 17,
        RIGHT_EXPAND_IN = 18,
        BOTTOM_EXPAND_IN = 19,
        MIDDLE_EXPAND = 20,
        MIDDLE_TO_HORIZONTAL_EXPAND = 21,
        MIDDLE_TO_VERTICAL_EXPAND = 22,
        LEFT_MOVE_IN = 32,
        TOP_MOVE_IN = 33, 
        RIGHT_MOVE_IN = 34, 
        BOTTOM_MOVING_IN = 35, 
        LEFT_SHRINK_IN = 48, 
        TOP_SHRINK_IN = 49, 
        RIGHT_SHRINK_IN = 50, 
        BOTTOM_SHRINK_IN = 51, 
        VERTICAL_SHRINK = 52, 
        HORIZONTAL_SHRINK_IN = 53,
        SCROLL_UNROLLING_FROM_UP = 64, 
        SCROLL_UNROLLING_FROM_BOTTOM = 65, 
        SHUT_DOOR_HORIZONTAL = 80,
        SHUT_DOOR_VERTICAL = 81, 
        SHUTTER_DOWN = 96, 
        SHUTTER_RIGHT = 97, 
        SPECIAL_ZOOM = 112, 
        /// <summary>
        /// Two members share this line: TILING opens block 128 and RADAR opens block 144.
        /// </summary>
        TILING = 128, RADAR = 144, 
        VERTICAL_CROSS_MERGE = 160, 
        /// <summary>
        /// Both fade codes sit in block 176, with FADE_OUT one above FADE_IN.
        /// </summary>
        FADE_IN = 176, FADE_OUT = 177, 
        STACKING_FROM_LEFT = 192, 
        STACKING_FROM_UP = 193, 
        STACKING_FROM_RIGHT = 194, 
        STACKING_FROM_DOWN = 195, 
        LASER_LEFT = 208, 
        LASER_TOP = 209,
        LASER_RIGHT = 210, 
        LASER_BOTTOM = 211, 
        MARQUEE_LEFT = 224, 
        MARQUEE_UP = 225, 
        MARQUEE_RIGHT = 226, 
        MARQUEE_DOWN = 227, 
        REVEAL_RENDER_TO_BOTTOM = 240, 
        REVEAL_RENDER_TO_UP = 241, 
        REVEAL_RENDER_MIDDLE_TO_VERTICAL = 242, 
        REVEAL_RENDER_VERTICAL_TO_MIDDLE = 243
    }

}
