using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LanguagesTests
{
    // The language job reads any label by one index in every table.
    [Fact]
    public void EveryTableHasAsManyEntriesAsEnglish()
    {
        foreach (FieldInfo f in typeof(Languages).GetFields(BindingFlags.Public | BindingFlags.Static))
            if (f.FieldType == typeof(string[]))
                Assert.True(Languages.ENG.Length == ((string[])f.GetValue(null)).Length, f.Name);
    }
}
