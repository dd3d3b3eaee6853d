using System;
using SYDARIX.MountBlue.Classes;
using Xunit;

public class TextTests {
    [Fact]
    public void DatumJeDnesVceraDenNeboDatum() {
        DateTime dnes = new DateTime(2026, 12, 14, 10, 0, 0);
        Assert.Equal("dnes", Text.DatumToString(dnes, false, dnes));
        Assert.Equal("včera", Text.DatumToString(dnes.AddDays(-1), false, dnes));
        Assert.Equal("středa", Text.DatumToString(dnes.AddDays(-5), false, dnes));
        Assert.Equal("1. 2. 2020 08:05", Text.DatumToString(new DateTime(2020, 2, 1, 8, 5, 0), true, dnes));
    }
}
