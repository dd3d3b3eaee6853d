/*
 * These tests check lookups over the course data. Finding an exercise number by lesson and ID
 * succeeds only for an ID belonging to that lesson. Loading an exercise by its label returns one
 * with the same lesson number.
 */
using SYDARIX.MountBlue.Classes.Cviceni;
using SYDARIX.MountBlue.Classes.Lekce;
using Xunit;

public class KurzTests {
    [Fact]
    public void NajitCisloCviceniNajdeCviceniLekce() {
        char vetev;
        int cislo;
        // Lesson 5, ID 5 gives branch '*' and exercise number 1.
        Assert.True(_Lekce.Lekce().NajitCisloCviceni(5, 5, out vetev, out cislo));
        Assert.Equal('*', vetev);
        Assert.Equal(1, cislo);
    }

    [Fact]
    public void NajitCisloCviceniOdmitneIDJineLekce() {
        char vetev;
        int cislo;
        // ID 6 does not belong to lesson 5, so the lookup fails.
        Assert.False(_Lekce.Lekce().NajitCisloCviceni(5, 6, out vetev, out cislo));
    }

    [Theory]
    [InlineData(46)]
    [InlineData(800)]
    public void NactiCviceniNajdeLekci(int lekce) {
        Assert.Equal(lekce, _Cviceni.NactiCviceni(new OznaceniCviceni(lekce)).OznaceniCviceni.Lekce);
    }
}
