/// <summary>
/// Declaration modifier flags, each a distinct bit from 0 to 13, combined by bitwise OR into one
/// int.
/// </summary>
internal enum Modifiers
{
    UNSAFE   = 1 << 13,
    INTERNAL = 1 << 12,
    PROTECTED= 1 << 11,
    PRIVATE  = 1 << 10,
    PUBLIC   = 1 << 9,
    VOLATILE = 1 << 8,
    VIRTUAL  = 1 << 7,
    STATIC   = 1 << 6,
    SEALED   = 1 << 5,
    READONLY = 1 << 4,  
    OVERRIDE = 1 << 3,
    NEW      = 1 << 2,
    EXTERN   = 1 << 1,
    ABSTRACT = 1 << 0,
}
