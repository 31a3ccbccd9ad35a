// Stand-in for the Anti-Cheat Toolkit's obscured types (the library is absent): plain value holders, nothing is hidden in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		private int value;

		private ObscuredInt(int value) { this.value = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		/// <summary>
		/// Reading the value back never checks it here; the toolkit's conversion can report a
		/// tampered value to its cheating detector while that detector runs.
		/// </summary>
		public static implicit operator int(ObscuredInt value) { return value.value; }
		public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.value + 1); }
		public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.value - 1); }

		public bool Equals(ObscuredInt other) { return value == other.value; }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
	}

	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		private float value;

		private ObscuredFloat(float value) { this.value = value; }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.value; }
		public static ObscuredFloat operator ++(ObscuredFloat input) { return new ObscuredFloat(input.value + 1f); }
		public static ObscuredFloat operator --(ObscuredFloat input) { return new ObscuredFloat(input.value - 1f); }

		public bool Equals(ObscuredFloat other) { return value.Equals(other.value); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}
}
