/// <summary>
/// Holds a movie's title, format and category in one shared instance returned by GetInstance.
/// </summary>
public class MovieInfoEntity
{
  private static MovieInfoEntity instance = new MovieInfoEntity();

  public string title { get; set; }

  public string format { get; set; }

  public string category { get; set; }

  public static MovieInfoEntity GetInstance()
  {
    return MovieInfoEntity.instance;
  }
}
