/// <summary>
/// Which vehicle physics package drives the bus.
/// </summary>
public enum tipoControleCarro
{
    EASYPORTS,
    VPPRO,
    EVP5
}
