/*
 * These tests check Klice key generation and verification. A generated key must give back its user
 * UID, lesson, ID and school flag. Surrounding whitespace is allowed. Any single-digit change must
 * invalidate the key, and malformed text must fail.
 */
using SYDARIX.MountBlue.Classes.Cviceni;
using Xunit;

public class KliceTests {
    /// <summary>
    /// These fields are the ref targets that OveritKlic fills in on success.
    /// </summary>
    uint uid, id;
    int lekce;
    bool zeSkoly;

    bool Overit(string klic) {
        return Klice.OveritKlic(klic, ref uid, ref lekce, ref id, ref zeSkoly);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void KlicNeseSvaCtyriHodnoty(bool skola) {
        // The flag is preset to the opposite value, which proves OveritKlic overwrites it.
        zeSkoly = !skola;
        // A leading space and a trailing CRLF around the key are still accepted.
        Assert.True(Overit(" " + Klice.GenerujKlic(10004855, 46, 12345, skola) + "\r\n"));
        Assert.Equal(10004855u, uid);
        Assert.Equal(46, lekce);
        Assert.Equal(12345u, id);
        Assert.Equal(skola, zeSkoly);
    }

    [Fact]
    public void PreklepKlicZneplatni() {
        string klic = Klice.GenerujKlic(99999265, 800, 47, true);
        // Every position is replaced by each digit it does not already hold. Every such variant
        // must fail verification.
        for (int i = 0; i < klic.Length; i++)
            for (char c = '0'; c <= '9'; c++)
                if (c != klic[i])
                    Assert.False(Overit(klic.Remove(i, 1).Insert(i, c.ToString())));
    }

    [Theory]
    [InlineData("")]
    [InlineData("klíč")]
    [InlineData("1000-4855")]
    [InlineData("0000000000000000000")]
    [InlineData("10004855-046-0x345-1")]
    public void NesmyslNeniKlic(string text) {
        Assert.False(Overit(text));
    }
}
