/*
 * Builds a set of named drawing colors when an instance is constructed. Two are white, taken from
 * direct RGB values; the rest come from FCColor.GetColor as brightness and hue pairs. Each
 * instance computes its values anew, and LAND_COLOR and CRATON_COLOR share the same pair (2, 9).
 */
namespace LivingWorldDX
{
    class ColorList
    {
        public uint NONE_COLOR;
        public uint CHAR_COLOR;

        public uint SEA_COLOR;//	FC_BB+1	FC_BR+0
        public uint LAND_COLOR;//	FC_Y+0	FC_G+8
        public uint OLD_OROGEN_COLOR;//	FC_G+0	FC_Y+8

        public uint YOUNG_OROGEN_COLOR;
        public uint CRATON_COLOR;
        public uint DEEP_COLOR;
        public uint FLOOR_COLOR;
        public uint SHELF_COLOR;
        public uint ICE_COLOR; //白

        internal ColorList()
        {
            NONE_COLOR = DxLibDLL.DX.GetColor(255, 255, 255);
            CHAR_COLOR = DxLibDLL.DX.GetColor(255, 255, 255);

            SEA_COLOR = FCColor.GetColor(1, 1);
            LAND_COLOR = FCColor.GetColor(2, 9);
            OLD_OROGEN_COLOR = FCColor.GetColor(1, 8);

            YOUNG_OROGEN_COLOR = FCColor.GetColor(0, 0);
            CRATON_COLOR = FCColor.GetColor(2, 9);
            DEEP_COLOR =  FCColor.GetColor(0, 1);
            FLOOR_COLOR = FCColor.GetColor(1, 2);
            SHELF_COLOR = FCColor.GetColor(3, 1);
            ICE_COLOR = FCColor.GetColor(1, 0);
        }
    }
}
