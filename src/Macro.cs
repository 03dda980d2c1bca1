/*
 * Neighbour helpers over the shared World.areas grid. Each one adds an Angle or Vector offset to
 * the coordinate (j, i), where j is the first array index. It then hands the area found there to a
 * caller's predicate or action, sometimes together with the centre area and an extra int. The All
 * helpers test the four sides in the order Up, Down, Left, Right and stop at the first true.
 * NearCheck4 always tests all four and packs the answers into the low four bits of a byte through
 * BitsToByte. No bounds check is made here; the index is whatever the Vector sum yields.
 */
using System;

namespace LivingWorldDX
{
	/// <summary>
	/// エリアを操作する処理(マクロ)
	/// </summary>
	internal static class Macro
    {
        /// <summary>
        /// func is called on the neighbour only, not on the centre. With a null func the call
        /// throws NullReferenceException rather than the ArgumentNullException that the checked
        /// overloads throw.
        /// </summary>
        internal static bool NearCheck(int j, int i, Angle check, Func<Area, bool> func)
        {
            Vector scale = new Vector(j, i) + new Vector(check);
            return func(World.areas[scale.X, scale.Y]);
        }
        /// <summary>
        /// Works like NearCheck but takes an arbitrary offset, so it can reach areas more than one
        /// step away.
        /// </summary>
        internal static bool VectorCheck(int j, int i, Vector check, Func<Area, bool> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }
            Vector scale = new Vector(j, i) + check;
            return func(World.areas[scale.X, scale.Y]);
        }
        /// <summary>
        /// 上下左右のエリアを取得する
        /// </summary>
        internal static bool NearCheckAllOr(int j, int i, Func<Area, bool> check)
        {
            // Short-circuits: once one side returns true the rest are skipped, so check must not
            // rely on running for every side. It returns false only when all four sides fail.
            bool result = false;
            result = NearCheck(j, i, Angle.Up, check);
            if (!result)
                result = NearCheck(j, i, Angle.Down, check);
            if (!result)
                result = NearCheck(j, i, Angle.Left, check);
            if (!result)
                result = NearCheck(j, i, Angle.Right, check);

            return result;
        }
        /// <summary>
        /// 傾度を返すもの
        /// byte{8} = NearCheck4
        /// 1111 = index3 2 1 0
        /// 0000 = 反映前
        /// </summary>
        internal static byte NearCheck4(int j, int i, Func<Area, bool> check)
        {

            // All four tests run, in the order Left, Right, Down, Up. The four leading false
            // entries keep the high nibble zero. For example, if only Down and Up match, the byte
            // is 0b0011 = 3; if all four match, it is 15.
            Vector me = new Vector(j, i);
            return new bool[]
            {
                false,
                false,
                false,
                false,
                NearCheck(me.X,me.Y,Angle.Left,check),
                NearCheck(me.X,me.Y,Angle.Right,check),
                NearCheck(me.X,me.Y,Angle.Down,check),
                NearCheck(me.X,me.Y,Angle.Up,check)
            }.BitsToByte();
        }
        /// <summary>
        /// 傾度を返すもの
        /// byte{8} = NearCheck4
        /// 1111 = index3 2 1 0
        /// 0000 = 反映前
        /// </summary>
        internal static byte NearCheck4(int j, int i, int a, Func<Area, int, bool> check)
        {

            // Same packing as above, with a passed through to every check call.
            Vector me = new Vector(j, i);
            return new bool[]
            {
                false,
                false,
                false,
                false,
                NearCheck(me.X,me.Y,a,Angle.Left,check),
                NearCheck(me.X,me.Y,a,Angle.Right,check),
                NearCheck(me.X,me.Y,a,Angle.Down,check),
                NearCheck(me.X,me.Y,a,Angle.Up,check)
            }.BitsToByte();

        }

        /// <summary>
        /// 傾度を返すもの
        /// byte{8} = NearCheck4
        /// 1111 = index3 2 1 0
        /// 0000 = 反映前
        /// </summary>
        internal static byte NearCheck4(int j, int i, Func<Area, Area, bool> check)
        {
            // Same packing as above, but each check sees the centre area first and the neighbour
            // second.
            Vector me = new Vector(j, i);
            return new bool[]
            {
                false,
                false,
                false,
                false,
                NearCheck(me.X,me.Y,Angle.Left,check),
                NearCheck(me.X,me.Y,Angle.Right,check),
                NearCheck(me.X,me.Y,Angle.Down,check),
                NearCheck(me.X,me.Y,Angle.Up,check)
            }.BitsToByte();
        }

        /// <summary>
        /// 傾度を返すもの
        /// byte{8} = NearCheck4
        /// 1111 = index3 2 1 0
        /// 0000 = 反映前
        /// </summary>
        internal static byte NearCheck4(int j, int i, int a, Func<Area, Area, int, bool> check)
        {
            // Same packing as above, passing the centre, the neighbour and a to each check.
            Vector me = new Vector(j, i);
            return new bool[]
            {
                false,
                false,
                false,
                false,
                NearCheck(me.X,me.Y,a,Angle.Left,check),
                NearCheck(me.X,me.Y,a,Angle.Right,check),
                NearCheck(me.X,me.Y,a,Angle.Down,check),
                NearCheck(me.X,me.Y,a,Angle.Up,check)
            }.BitsToByte();
        }

        /// <summary>
        /// The first element is the highest bit, e.g. { …, Left, Right, Down, Up } gives Left 8,
        /// Right 4, Down 2, Up 1.
        /// </summary>
        internal static byte BitsToByte(this bool[] bits)
        {
            // Each new bit shifts the earlier ones left, and the byte cast drops anything past
            // eight bits, so only the last eight entries count. For { true, false, true } the
            // result goes 1, 2, 5. An empty array gives 0.
            byte result = 0;
            foreach (bool bit in bits)
                result = (byte)(result << 1 | (bit ? 1 : 0));
            return result;
        }

        /// <summary>
        /// 下記写像
        /// </summary>
        internal static bool NearCheck(int j, int i, int a, Angle check, Func<Area, int, bool> func)
        {
            // Works like the single-area NearCheck but also forwards a; func is not null-checked
            // here.
            Vector scale = new Vector(j, i) + new Vector(check);
            return func(World.areas[scale.X, scale.Y],a);
        }
        /// <summary>
        /// 同一の座標を基準に近傍のエリアを参照して処理を行う
        /// </summary>
        internal static bool NearCheck(int j, int i, Angle check, Func<Area, Area, bool> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }
            Vector scale = new Vector(j, i) + new Vector(check);
            // The centre is passed first and the neighbour second, so a predicate can compare the
            // two, for example plate numbers or season flags.
            return func(World.areas[j, i], World.areas[scale.X, scale.Y]);
        }
        /// <summary>
        /// 同一の座標を基準に近傍のエリアを参照して処理を行う
        /// </summary>
        internal static bool NearCheck(int j, int i, int a, Angle check, Func<Area, Area, int, bool> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }
            Vector scale = new Vector(j, i) + new Vector(check);
            return func(World.areas[j, i], World.areas[scale.X, scale.Y], a);
        }
       
        /// <summary>
        /// 乖離したエリアを参照して処理を行う
        /// </summary>
        internal static bool VectorCheck(int j, int i, Vector check, Func<Area, Area, bool> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }
            Vector scale = new Vector(j, i) + check;
            // Offset form of the two-area check; the centre is still passed first.
            return func(World.areas[j, i], World.areas[scale.X, scale.Y]);
        }

        /// <summary>
        /// 上下左右のエリアを取得する
        /// </summary>
        internal static bool NearCheckAll(int j, int i, Func<Area, bool> check)
        {
            // Same short-circuit order and result as NearCheckAllOr.
            bool result = false;
            result = NearCheck(j, i, Angle.Up, check);
            if (!result)
                result = NearCheck(j, i, Angle.Down, check);
            if (!result)
                result = NearCheck(j, i, Angle.Left, check);
            if (!result)
                result = NearCheck(j, i, Angle.Right, check);

            return result;
        }
        /// <summary>
        /// 上下左右のエリアを取得する
        /// </summary>
        internal static bool NearCheckAll(int j, int i, Func<Area, Area, bool> func)
        {
            // Stops at the first side whose pair with the centre returns true. RainMaker and
            // RainySeasonMaker use this to find areas that lie on a boundary.
            bool result = false;
            result = NearCheck(j, i, Angle.Up, func);
            if (!result)
                result = NearCheck(j, i, Angle.Down, func);
            if (!result)
                result = NearCheck(j, i, Angle.Left, func);
            if (!result)
                result = NearCheck(j, i, Angle.Right, func);

            return result;
        }
        /// <summary>
        /// Runs func on the neighbour only for its side effects; nothing is returned.
        /// </summary>
        internal static void NearMacro(int j, int i, Angle check, Action<Area> func)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}
			Vector scale = new Vector(j, i) + new Vector(check);
			func(World.areas[scale.X, scale.Y]);
		}
		internal static void NearMacro(int j, int i, Vector check, Action<Area> func)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}
			Vector scale = new Vector(j, i) + check;
			func(World.areas[scale.X, scale.Y]);
		}

		/// <summary>
		/// 上下左右のエリアを取得する
		/// </summary>
		internal static void NearMacroAll(int j, int i, Action<Area> check)
		{
			// Unlike the check helpers, all four sides always run, in the order Up, Down, Left,
			// Right.
			NearMacro(j, i, Angle.Up, check);
			NearMacro(j, i, Angle.Down, check);
			NearMacro(j, i, Angle.Left, check);
			NearMacro(j, i, Angle.Right, check);
		}
	}
}
