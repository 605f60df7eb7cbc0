/*
 * Encodes the four channel outputs as signed bytes in a 6-byte message, and sends the output level
 * as a separate 2-byte command.
 */
using System;

namespace BrickController2.DeviceManagement
{
    public class BuWizz2Device : Device
    {
        public override DeviceType DeviceType => DeviceType.BuWizz2;
        protected override Guid ServiceUuid => new Guid("4e050000-74fb-4481-88b3-9919b1676e93");
        protected override Guid CharacteristicUuid => new Guid("000092d1-0000-1000-8000-00805f9b34fb");

        public override void SetOutputLevel(int level)
        {
            // The level is sent plus one, e.g. level 0 is sent as 1.
            Write(new byte[] { 0x11, (byte)(level + 1) });
        }

        protected override byte[] CreateOutputMessage()
        {
            return new byte[] { 0x10, ToByte(Outputs[0]), ToByte(Outputs[1]), ToByte(Outputs[2]), ToByte(Outputs[3]), 0x00 };
        }

        private static byte ToByte(float value)
        {
            // Clamps to -1..1 and scales to -127..127 in two's complement, e.g. 1 → 0x7F, -1 →
            // -127 → 0x81, and 0.5 → 63.5, which rounds to even as 64 → 0x40.
            return (byte)(sbyte)Math.Round(Math.Max(-1, Math.Min(value, 1)) * 127);
        }
    }
}
