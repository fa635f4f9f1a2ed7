/*
 * Declares an enumeration with the two values COMP and DEPT.
 */
namespace Common
{
    public enum UserControlDefaultType
    {
        COMP,
        DEPT
    }
}
