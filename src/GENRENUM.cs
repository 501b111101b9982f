/// <summary>
/// Kinds of movie list for Movies.getAvailableMovies: regular films, pirated films, and XXX-only
/// films (mSpecial 2).
/// </summary>
public static class GENRENUM {
	public const int regular = 0;
	public const int pirated = 1;
	public const int xxx = 2;
}
