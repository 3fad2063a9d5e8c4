/*
 * Body that GetToken returns: the encrypted token and its expiry, also given in minutes.
 */
namespace Sample_AES_API.Models;

public class TokenResponse
{
    public string Token { get; set; }
    public DateTime ExpiryDate { get; set; }
    public int ExpiryDuration {get;set;}
}
