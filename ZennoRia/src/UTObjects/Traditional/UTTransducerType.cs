/*
 * Declares two transducer shape options: round and square.
 */
namespace ZennoRia.UTObjects.Traditional
{
    public enum UTTransducerType
    {
        Round,
        Square
    }
}
