using System.Runtime.CompilerServices;

// The tests reach the notifier's internal model, filters and persistence.
[assembly: InternalsVisibleTo("Tests")]
