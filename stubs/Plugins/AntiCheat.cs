// Replacement for CodeStage Anti-Cheat Toolkit's obscured types: each value is kept XOR-ed with a
// random key in memory and converts to and from its plain type; the detectors only record their callback.
using System;
using System.Threading;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal static class ObscuredKey
    {
        static int seed = Environment.TickCount;
        public static long Next() { return ((long)Interlocked.Increment(ref seed) * 2654435761L) | 1L; }
    }

    public struct ObscuredInt
    {
        long key, hidden;
        ObscuredInt(int v) { key = ObscuredKey.Next(); hidden = v ^ key; }
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        /// <summary>
        /// Decodes with no check, unlike the toolkit's obscured types, which keep a plain copy and
        /// report any mismatch with it to ObscuredCheatingDetector while detection runs.
        /// </summary>
        public static implicit operator int(ObscuredInt value) { return (int)(value.hidden ^ value.key); }
        public override string ToString() { return ((int)this).ToString(); }
    }

    public struct ObscuredUInt
    {
        long key, hidden;
        ObscuredUInt(uint v) { key = ObscuredKey.Next(); hidden = v ^ key; }
        public static implicit operator ObscuredUInt(uint value) { return new ObscuredUInt(value); }
        public static implicit operator uint(ObscuredUInt value) { return (uint)(value.hidden ^ value.key); }
        public override string ToString() { return ((uint)this).ToString(); }
    }

    public struct ObscuredByte
    {
        long key, hidden;
        ObscuredByte(byte v) { key = ObscuredKey.Next(); hidden = v ^ key; }
        public static implicit operator ObscuredByte(byte value) { return new ObscuredByte(value); }
        public static implicit operator byte(ObscuredByte value) { return (byte)(value.hidden ^ value.key); }
        public override string ToString() { return ((byte)this).ToString(); }
    }

    public struct ObscuredULong
    {
        ulong key, hidden;
        ObscuredULong(ulong v) { key = (ulong)ObscuredKey.Next(); hidden = v ^ key; }
        public static implicit operator ObscuredULong(ulong value) { return new ObscuredULong(value); }
        public static implicit operator ulong(ObscuredULong value) { return value.hidden ^ value.key; }
        public override string ToString() { return ((ulong)this).ToString(); }
    }

    public struct ObscuredFloat
    {
        long key, hidden;
        ObscuredFloat(float v) { key = ObscuredKey.Next(); hidden = BitConverter.SingleToInt32Bits(v) ^ key; }
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return BitConverter.Int32BitsToSingle((int)(value.hidden ^ value.key)); }
        public override string ToString() { return ((float)this).ToString(); }
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    public class ObscuredCheatingDetector : UnityEngine.MonoBehaviour
    {
        public static Action callback;
        /// <summary>
        /// Only stores the callback and never calls it; in the Anti-Cheat Toolkit, StartDetection
        /// starts the detector, which calls the callback once it finds cheating.
        /// </summary>
        public static void StartDetection(Action callback) { ObscuredCheatingDetector.callback = callback; }
    }

    public class InjectionDetector : UnityEngine.MonoBehaviour
    {
        public static Action callback;
        public static void StartDetection(Action callback) { InjectionDetector.callback = callback; }
    }
}
