// Stand-in for Revit's API (Autodesk.Revit.Attributes and Autodesk.Revit.Exceptions), written from the add-in's callers.
using System;
namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual = 1 }
    public enum RegenerationOption { Manual = 1, Automatic = 0 }
    public enum JournalingMode { UsingCommandData = 0, NoCommandData = 1, UserChoice = 2 }
    /// <summary>
    /// The constructors here discard their argument, while Revit's attributes keep it and expose it
    /// through a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)] public class TransactionAttribute : Attribute { public TransactionAttribute(TransactionMode m) { } }
    [AttributeUsage(AttributeTargets.Class)] public class RegenerationAttribute : Attribute { public RegenerationAttribute(RegenerationOption o) { } }
    [AttributeUsage(AttributeTargets.Class)] public class JournalingAttribute : Attribute { public JournalingAttribute(JournalingMode m) { } }
}
namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : Exception { public ApplicationException(string message) : base(message) { } }
    public class ArgumentException : ApplicationException { public ArgumentException(string message) : base(message) { } }
    public class OperationCanceledException : ApplicationException { public OperationCanceledException(string message) : base(message) { } }
}
