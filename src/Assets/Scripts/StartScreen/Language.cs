public enum Language
{
    English,
    German,
    Russian,
    Spanish
}
