/*
 * Identifies the device from a fixed model table: selecting a model index fills in the product
 * family, relay count and analog output count from parallel arrays. The constructor fixes the
 * analog input count at 1 and writes the default model, and Reset repeats the count and the
 * written notification after the base reset so the derived values match the model index again.
 * Static helpers check a model name or family number against the table, and Release derives a
 * letter from the firmware index.
 */
using System;
using System.Windows.Forms;

namespace DrareNo.SETLINE2.Devices
{
    public class ZENRETIX_TELIS_9000_ID : ZENRETIX_Identification
    {
        public ZENRETIX_TELIS_9000_ID(ZENRETIX_ModbusBasedDevice parent):base(parent) 
        {
#pragma warning disable
            // Input count is fixed at 1 with its updated notification raised directly, then the
            // default model is written and its written notification raised explicitly.
            AnalogInputsCountProperty.Update(1);
            AnalogInputsCountProperty.OnPropertyUpdated();
            ProductModelProperty.DefaultIndex = DefaultModel; 
            ProductModelProperty.Write(DefaultModel);
            ProductModelProperty.OnPropertyWritten();
#pragma warning restore
        }

        public override void Reset()
        {
#pragma warning disable
            base.Reset();
            AnalogInputsCountProperty.Update(1);
            ProductModelProperty.OnPropertyWritten();
#pragma warning restore
        }

        /// <summary>
        /// Index into the model table, 1 being 9000T1; virtual, so a subclass can choose another
        /// default.
        /// </summary>
        protected virtual int DefaultModel
        {
            get {return 1;}
        }

        /// <summary>
        /// The five model arrays are parallel and share one index: each holds 28 entries, the first
        /// 14 names ending in T and the last 14 in U. Adding or reordering a model means editing
        /// all five in step, or the model handler reads another model's values or throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static readonly string[] ModelNames = new string[]{   "9000T0","9000T1","9000T2",
                                                                    "9100T0",
                                                                    "9150T1",
                                                                    "9200T0","9200T1","9200T2",
                                                                    "9250T0",
                                                                    "9300T0","9300T1",
                                                                    "9400T0","9400T1","9400T2",
                                                                    "9000U0","9000U1","9000U2",
                                                                    "9100U0",
                                                                    "9150U1",
                                                                    "9200U0","9200U1","9200U2",
                                                                    "9250U0",
                                                                    "9300U0","9300U1",
                                                                    "9400U0","9400U1","9400U2"};
        private static readonly int[] ModelType = new int[]    {9000,9000,9000,
                                                                9100,
                                                                9150,
                                                                9200,9200,9200,
                                                                9250,
                                                                9300,9300,
                                                                9400,9400,9400,
                                                                9000,9000,9000,
                                                                9100,
                                                                9150,
                                                                9200,9200,9200,
                                                                9250,
                                                                9300,9300,
                                                                9400,9400,9400};
        private static readonly int[] ModelRelaysCount = new int[]
            {                           0,0,0,
                                        1,
                                        1,
                                        2,2,2,
                            		    2,
                                        3,3,
                            		    4,4,4,
                                        0,0,0,
                                        1,
                                        1,
                                        2,2,2,
                            		    2,
                                        3,3,
                            		    4,4,4,
            };
        private static readonly int[] ModelAnalogOutputsCount = new int[]
            {                           0,1,2,
                                        0,
                                        1,
                            			0,1,2,
                                        0,
                                        0,1,
                            			0,1,2,
                                        0,1,2,
                                        0,
                                        1,
                            			0,1,2,
                                        0,
                                        0,1,
                            			0,1,2,
            };

        /// <summary>
        /// True exactly for the 14 U-suffixed models, in the same order as ModelNames.
        /// </summary>
        public static readonly bool[] ModelHasHmi = new bool[]
            {                           false,false,false,
                                        false,
                                        false,
                                        false,false,false,
                                        false,
                                        false,false,
                                        false,false,false,
                                        true,true,true,
                                        true,
                                        true,
                                        true,true,true,
                                        true,
                                        true,true,
                                        true,true,true,
            };

        /// <summary>
        /// Linear scan over family numbers; values repeat in the table, so the first match already
        /// returns true.
        /// </summary>
        public static bool IsKnownModelType(int typ)
        {
            foreach (int m in ModelType)
            {
                if (typ == m) return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the selected index to derived values, e.g. index 1 (9000T1) gives family 9000, 0
        /// relays and 1 analog output, and index 9 (9300T0) gives 9300, 3 relays and 0 outputs. An
        /// index outside 0 to 27 throws IndexOutOfRangeException.
        /// </summary>
        protected override void ProductModelProperty_PropertyWritten(Object sender, EventArgs args)
        {
            int i = ProductModelProperty.Index;
            ProductFamilyProperty.Update(ModelType[i]);
            AlarmsCountProperty.Update(ModelRelaysCount[i]);
            AnalogOutputsCountProperty.Update(ModelAnalogOutputsCount[i]);
        }


        /// <summary>
        /// After the base handling, the parent device's OnSwitchesChanged is called.
        /// </summary>
        protected override void AnalogInputsCountProperty_PropertyUpdated(Object sender, EventArgs args)
        {
            base.AnalogInputsCountProperty_PropertyUpdated(sender, args);
            parentDevice.OnSwitchesChanged();
        }


        /// <summary>
        /// Left empty, so output-count updates run no base handling here; these counts are set from
        /// the model handler.
        /// </summary>
        protected override void AnalogOutputsCountProperty_PropertyUpdated(Object sender, EventArgs args)
        {
        }


        protected override void DiscreteOutputsCountProperty_PropertyUpdated(Object sender, EventArgs args)
        {
        }

        public override string[] AvailableModels
        {
            get
            {
                return ModelNames;
            }
            
        }

        /// <summary>
        /// Reading defers to the base; writing goes through WriteOrUpdate on the count property.
        /// </summary>
        public override int AnalogInputsCount
        {
            get
            {
                return base.AnalogInputsCount;
            }
            set
            {
                WriteOrUpdate(AnalogInputsCountProperty, value);
            }
        }


        /// <summary>
        /// Exact, case-sensitive match using culture-aware String.CompareTo; a null name never
        /// matches, since CompareTo returns 1 for it.
        /// </summary>
        public static bool Exists(string modelName)
        {
            foreach (string n in ModelNames)
            {
                if (n.CompareTo(modelName) == 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Release A covers firmware indexes 1 to 119 only; 0, negatives and 120 or more give B,
        /// e.g. 119 is A and 120 is B.
        /// </summary>
        public override char Release
        {
            get
            {
                if(FirmwareIndex > 0 && FirmwareIndex<120)
                {
                    return 'A';
                }
                else return 'B';
            }
        }
    }
}
