using System;

/// <summary>
/// Marks a class of constants that the client shares with the server's definitions.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ClientDefineAttribute : Attribute
{
}
