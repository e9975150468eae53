// The maker's GsNetTools.String would make the simple name String ambiguous with System.String in
// files that import GsNetTools; String stays System.String everywhere unless a file says otherwise.
global using String = System.String;
