using Xunit;

// formulare a staticky stav (uzivatele, stanice, slozka dat) sdili jeden beh
[assembly: CollectionBehavior(DisableTestParallelization = true)]
