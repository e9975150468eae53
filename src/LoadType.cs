namespace PrivoNia
{
    //荷载类型号(与 TGsGlobal.GetLoadTypeName 同)
    public enum LoadType : sbyte
    {
        CFML_UNIFORCE = 41,     //均布力 CFemUniForce
    }
}
