namespace DLWelbefen.interfaces
{
    /// <summary>
    /// Implemented by DLtopcourseslist; nothing is called through it.
    /// </summary>
    public interface IDLtopcourseslist
    {
    }
}
