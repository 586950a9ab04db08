/*
 * Base for text substitutions. Handle replaces every occurrence of PlaceholderName with a single
 * GetValue result, and returns null or empty input unchanged without calling GetValue.
 */
namespace GarnoRen.src.Messages.GetAnswer.Placeholders {
    public abstract class AbstractPlaceholder {
        public abstract string PlaceholderName { get; }

        public abstract string GetValue();

        public string Handle(string input) {
            if (string.IsNullOrEmpty(input))
                return input;

            return input.Replace(PlaceholderName, GetValue());
        }
    }
}
