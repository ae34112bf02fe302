//<PRIROLOR>

class StringGenerator
{
    // Concatenate 3
    internal static string Generate3(string p1, string p2, string p3)
    {
        return p1+p2+p3;
    }

    // Concatenate 4 but not 1
    internal static string Generate4Not1(string p1, string p2, string p3, string p4)
    {
        // The skipped parameter is never read. A null argument concatenates as an empty string.
        return p2+p3+p4;
    }

    // Concatenate 4 but not 2
    internal static string Generate4Not2(string p1, string p2, string p3, string p4)
    {
        return p1+p3+p4;
    }

    // Concatenate 5 but not "1 and 5"
    internal static string Generate5Not15(string p1, string p2, string p3, string p4, string p5)
    {
        return p2+p3+p4;
    }

    // Concatenate 5 but not "1 and 4"
    internal static string Generate5Not14(string p1, string p2, string p3, string p4, string p5)
    {
        // Drops the first and fourth arguments, so ("a","b","c","d","e") returns "bce".
        return p2+p3+p5;
    }
}
//</PRIROLOR>
