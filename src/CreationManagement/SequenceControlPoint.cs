/*
 * One point of a sequence, a value and a duration, stored only in the sequence's JSON.
 */
namespace BrickController2.CreationManagement
{
    public class SequenceControlPoint
    {
        public float Value { get; set; }
        public int DurationMs { get; set; }
    }
}
