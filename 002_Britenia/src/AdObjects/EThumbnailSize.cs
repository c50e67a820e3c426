/*
 * Three thumbnail size options, declared in order from smallest to largest.
 */
namespace Britenia.AdObjects {

public enum EThumbnailSize {
    Small,
    Medium,
    Large
}

}
