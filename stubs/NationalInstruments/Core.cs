// Stand-in for National Instruments Measurement Studio (Common): waveform container and complex value.
using System;

namespace NationalInstruments
{
    public class AnalogWaveform<T>
    {
        readonly T[] data;
        internal AnalogWaveform(T[] data) { this.data = data; }
        public T[] GetRawData() { return data; }
    }

    public struct ComplexDouble
    {
        public double Real { get; set; }
        public double Imaginary { get; set; }
        public double Magnitude { get { return Math.Sqrt(Real * Real + Imaginary * Imaginary); } }
    }
}
