/*
 * Declares a public class with no members in DLWelbefen.interfaces.
 */
namespace DLWelbefen.interfaces
{
    public class IDLUsers
    {

    }

}
