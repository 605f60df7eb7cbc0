/*
 * Encodes outputs as sign-and-magnitude bytes. The output level is folded into the last byte of
 * every output message, so changing the level resends the current outputs.
 */
using System;

namespace BrickController2.DeviceManagement
{
    public class BuWizzDevice : Device
    {
        private int _outputLevel = 1;

        public override DeviceType DeviceType => DeviceType.BuWizz;
        protected override Guid ServiceUuid => new Guid("0000ffe0-0000-1000-8000-00805f9b34fb");
        protected override Guid CharacteristicUuid => new Guid("0000ffe1-0000-1000-8000-00805f9b34fb");

        public override void SetOutputLevel(int level)
        {
            _outputLevel = level;
            Write(CreateOutputMessage());
        }

        protected override byte[] CreateOutputMessage()
        {
            // Only the first byte carries the 0x80 flag; the last byte is level times 0x20, e.g.
            // the default level 1 gives 0x20.
            return new[] { (byte)(0x80 | ToByte(Outputs[0])), ToByte(Outputs[1]), ToByte(Outputs[2]), ToByte(Outputs[3]), (byte)(_outputLevel * 0x20) };
        }

        private static byte ToByte(float value)
        {
            // Bit 0x40 marks a negative value and the low six bits hold the magnitude 0..63, e.g.
            // -0.5 → 0x40 | 32 = 0x60, and 2 → 63 = 0x3F.
            return (byte)((value < 0 ? 0x40 : 0) | (int)Math.Round(Math.Min(Math.Abs(value), 1) * 63));
        }
    }
}
