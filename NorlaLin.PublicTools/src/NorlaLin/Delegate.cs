/*
 * Declares a callback type that receives a new name as a string.
 */
namespace NorlaLin
{
    public delegate void OnReturnRename(string newname);
}
