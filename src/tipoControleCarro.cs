global using tipoCarro = tipoControleCarro;

/// <summary>
/// Which vehicle physics package drives the bus. The older scripts call it tipoCarro, an alias
/// for this same enum.
/// </summary>
public enum tipoControleCarro
{
    EASYPORTS,
    VPPRO,
    EVP5
}
