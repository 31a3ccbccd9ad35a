// Stand-in for the WellRandom library: a WELL512 generator (Panneton, L'Ecuyer and Matsumoto), written from the algorithm's definition.
using System;

namespace WellRandom
{
	public static class Well512
	{
		static readonly uint[] state = new uint[16];
		static int index;
		static readonly object gate = new object();

		static Well512() { Seed(0); }

		/// <summary>Restarts the sequence (the engine stand-in does it on reset, so a run is repeatable).</summary>
		internal static void Seed(int seed)
		{
			var r = new Random(seed);
			lock (gate) { for (int i = 0; i < 16; i++) state[i] = (uint)r.Next() ^ ((uint)r.Next() << 16); index = 0; }
		}

		/// <summary>The next 32-bit output of WELL512a.</summary>
		static uint NextUInt()
		{
			uint a = state[index];
			uint c = state[(index + 13) & 15];
			uint b = a ^ c ^ (a << 16) ^ (c << 15);
			c = state[(index + 9) & 15];
			c ^= c >> 11;
			a = state[index] = b ^ c;
			uint d = a ^ ((a << 5) & 0xDA442D24u);
			index = (index + 15) & 15;
			a = state[index];
			state[index] = a ^ b ^ d ^ (a << 2) ^ (b << 18) ^ (c << 28);
			return state[index];
		}

		/// <summary>A number from min (included) to max (excluded).</summary>
		public static uint Next(uint min, uint max)
		{
			if (max <= min)
				return min;
			lock (gate)
				return min + (uint)((ulong)NextUInt() * (max - min) >> 32);
		}
	}
}
