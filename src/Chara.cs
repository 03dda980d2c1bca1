/*
 * Holds one character's grid position, which CharaMaker sets when it creates the character.
 */
using DxLibDLL;

namespace LivingWorldDX
{
    class Chara
    {
        internal Vector Position;
    }
}
