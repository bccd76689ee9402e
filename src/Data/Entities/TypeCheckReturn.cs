/*
 * Outcome of checking a value: invalid, empty, valid or incomplete.
 */
namespace FendeTia.Data.Entities;

public enum TypeCheckReturn
{
    /// <summary>
    /// Pinned to -1, so Empty is 0, Valid 1 and Incomplete 2.
    /// </summary>
    Invalid = -1,
    Empty,
    Valid,
    Incomplete
}
