namespace Torvalio.XBOX.Advertising.Interfaces
{
    /// <summary>
    /// Implemented by the root of an ad response.
    /// </summary>
    public interface IVASTResponse
    {
    }
}
