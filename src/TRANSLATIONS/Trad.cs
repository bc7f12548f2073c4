using System.Globalization;
using System.Resources;

namespace TRANSLATIONS
{
	/// <summary>
	/// The program's texts, by key, in the culture given (texts a culture lacks come in English).
	/// </summary>
	public class Trad
	{
		private static readonly ResourceManager resources = new ResourceManager("TRANSLATIONS.Trad", typeof(Trad).Assembly);
		private readonly CultureInfo culture;

		/// <summary>
		/// Keys of the texts about inputs. The *_ch and *_ID keys take the channel number as {0}.
		/// </summary>
		public enum input
		{
			measured_value, measured_value_ch, displayed_value, displayed_value_ch, displayed_value_ch1,
			min, max, min_ch, max_ch, min_ch1, max_ch1,
			CalculationOperator, CalculationOperator_Description, CalculationScalar1, CalculationScalar1_Description,
			CalculationScalar2, CalculationScalar2_Description, DisplayName,
			ZENRETIX_INPUT_PROPERTY_MESURE, ZENRETIX_INPUT_PROPERTY_MESURE_ID, ZENRETIX_INPUT_PROPERTY_AFFICHAGE,
			ZENRETIX_INPUT_PROPERTY_AFFICHAGE_ID, ZENRETIX_INPUT_PROPERTY_VIRTUELLE, ZENRETIX_INPUT_PROPERTY_VIRTUELLE_MIN,
			ZENRETIX_INPUT_PROPERTY_VIRTUELLE_MAX, ZENRETIX_INPUT_PROPERTY_VALEUR_MINIMALE, ZENRETIX_INPUT_PROPERTY_VALEUR_MINIMALE_ID,
			ZENRETIX_INPUT_PROPERTY_VALEUR_MAXIMALE, ZENRETIX_INPUT_PROPERTY_VALEUR_MAXIMALE_ID,
			localFormula, localFormulaHelpText, localScalar1, localScalar1HelpText, localScalar2, localScalar2HelpText, localmodule
		}

		/// <summary>
		/// Keys of the texts about outputs; both take the output number as {0}.
		/// </summary>
		public enum output
		{
			analog_output, ZENRETIX_OUTPUT_ID
		}

		/// <summary>
		/// Keys of the other texts.
		/// </summary>
		public enum miscellaneous
		{
			date_time, time_in_s, ZENRETIX_SCREEN_ABSOLUTE_TIME, ZENRETIX_SCREEN_RELATIVE_TIME
		}

		public Trad(CultureInfo culture)
		{
			this.culture = culture;
		}

		/// <summary>
		/// The text of that key in the current UI culture; the key itself when there is none.
		/// </summary>
		public static string GetString(string key)
		{
			return resources.GetString(key) ?? key;
		}

		public string inputs(input key)
		{
			return Text(key.ToString());
		}

		public string outputs(output key)
		{
			return Text(key.ToString());
		}

		public string diverse(miscellaneous key)
		{
			return Text(key.ToString());
		}

		private string Text(string key)
		{
			return resources.GetString(key, culture) ?? key;
		}
	}
}
