using System;

namespace SelneRo {
	/// <summary>
	/// Cleans a noisy voice by spectral subtraction: the noise spectrum, estimated from the first
	/// frames, is taken off each frame's spectrum with an over-subtraction factor that falls as the
	/// frame's SNR rises, and what is left is floored at beta1 times the noise.
	/// </summary>
	public class Program {
		static float[] raw_data;
		static int voice_len;
		static int nfr;
		static int len_1;
		static int perc_1;
		static int thres;
		static int expnt;
		static double beta1;
		static double g;

		/// <summary>
		/// Keeps the voice and the parameters for the next Start: frames of len_1 samples that
		/// overlap by perc_1 percent, nfr noise-only frames at the start, the SNR threshold in dB below
		/// which a frame updates the noise with smoothing g, and expnt 2 (power) or 1 (magnitude).
		/// </summary>
		public static void RecordParam(int clip_samples, float[] raw_data, int samples, int voice_len, int nfr, int len_1, int perc_1, int thres, int expnt, double beta1, double g)
		{
			Program.raw_data = raw_data;
			Program.voice_len = voice_len;
			Program.nfr = nfr;
			Program.len_1 = len_1;
			Program.perc_1 = perc_1;
			Program.thres = thres;
			Program.expnt = expnt;
			Program.beta1 = beta1;
			Program.g = g;
		}

		/// <summary>
		/// Runs on its own thread; reduce_noise_lock is true while it works, and the cleaned voice
		/// is left in VoiceUtil.reduce_noise_data.
		/// </summary>
		public static void Start()
		{
			VoiceUtil.reduce_noise_lock = true;

			int len = len_1;
			int len2 = len - len * perc_1 / 100;
			int nfft = 1;
			while (nfft < 2 * len)
				nfft <<= 1;

			double[] win = new double[len];
			double win_sum = 0;
			for (int i = 0; i < len; i++)
			{
				win[i] = 0.54 - 0.46 * Math.Cos(2 * Math.PI * i / (len - 1));
				win_sum += win[i];
			}

			// The noise is the mean magnitude of the first nfr frames, side by side.
			double[] noise_mu = new double[nfft];
			int noise_frames = 0;
			for (; noise_frames < nfr && (noise_frames + 1) * len <= voice_len; noise_frames++)
			{
				ComplexArray spec = Spectrum(noise_frames * len, win, nfft);
				for (int i = 0; i < nfft; i++)
					noise_mu[i] += Math.Sqrt(spec.real[i] * spec.real[i] + spec.img[i] * spec.img[i]);
			}
			for (int i = 0; i < nfft; i++)
				noise_mu[i] /= Math.Max(noise_frames, 1);

			double[] output = new double[voice_len];
			for (int k = 0; k + len <= voice_len; k += len2)
			{
				ComplexArray spec = Spectrum(k, win, nfft);
				double[] sig = new double[nfft];
				double sig_energy = 0, noise_energy = 0;
				for (int i = 0; i < nfft; i++)
				{
					sig[i] = Math.Sqrt(spec.real[i] * spec.real[i] + spec.img[i] * spec.img[i]);
					sig_energy += sig[i] * sig[i];
					noise_energy += noise_mu[i] * noise_mu[i];
				}
				double snr = 10 * Math.Log10(sig_energy / noise_energy);
				double alpha = OverSubtraction(snr);

				for (int i = 0; i < nfft; i++)
				{
					double s = Math.Pow(sig[i], expnt);
					double n = Math.Pow(noise_mu[i], expnt);
					double clean = s - alpha * n;
					if (clean < beta1 * n)
						clean = beta1 * n;
					clean = Math.Pow(clean, 1.0 / expnt);

					// The frame keeps its own phase.
					double phase = Math.Atan2(spec.img[i], spec.real[i]);
					spec.real[i] = clean * Math.Cos(phase);
					spec.img[i] = clean * Math.Sin(phase);

					if (snr < thres)
						noise_mu[i] = Math.Pow(g * n + (1 - g) * s, 1.0 / expnt);
				}

				FFT(spec, true);
				for (int i = 0; i < len; i++)
					output[k + i] += spec.real[i];
			}

			// Overlap-add of Hamming windows sums to win_sum / len2.
			float[] cleaned = new float[voice_len];
			for (int i = 0; i < voice_len; i++)
				cleaned[i] = (float)(output[i] * len2 / win_sum);

			VoiceUtil.reduce_noise_data = cleaned;
			VoiceUtil.reduce_noise_lock = false;
		}

		/// <summary>
		/// Berouti's factor: largest for frames at or below -5 dB, 1 from 20 dB up.
		/// </summary>
		static double OverSubtraction(double snr)
		{
			double top = expnt == 1 ? 3 : 4;
			double slope = expnt == 1 ? 2 : 3;
			if (!(snr >= -5))
				return top + 1;
			if (snr > 20)
				return 1;
			return top - snr * slope / 20;
		}

		static ComplexArray Spectrum(int start, double[] win, int nfft)
		{
			ComplexArray spec = new ComplexArray(new double[nfft], new double[nfft]);
			for (int i = 0; i < win.Length; i++)
				spec.real[i] = win[i] * raw_data[start + i];
			FFT(spec, false);
			return spec;
		}

		/// <summary>
		/// In-place radix-2 FFT of a power-of-two length; the inverse is scaled by 1/n.
		/// </summary>
		static void FFT(ComplexArray x, bool inverse)
		{
			double[] re = x.real, im = x.img;
			int n = re.Length;
			for (int i = 1, j = 0; i < n; i++)
			{
				int bit = n >> 1;
				for (; (j & bit) != 0; bit >>= 1)
					j ^= bit;
				j ^= bit;
				if (i < j)
				{
					(re[i], re[j]) = (re[j], re[i]);
					(im[i], im[j]) = (im[j], im[i]);
				}
			}
			for (int size = 2; size <= n; size <<= 1)
			{
				double angle = (inverse ? 2 : -2) * Math.PI / size;
				for (int start = 0; start < n; start += size)
				{
					for (int k = 0; k < size / 2; k++)
					{
						double wr = Math.Cos(angle * k), wi = Math.Sin(angle * k);
						int a = start + k, b = a + size / 2;
						double tr = re[b] * wr - im[b] * wi, ti = re[b] * wi + im[b] * wr;
						re[b] = re[a] - tr;
						im[b] = im[a] - ti;
						re[a] += tr;
						im[a] += ti;
					}
				}
			}
			if (inverse)
			{
				for (int i = 0; i < n; i++)
				{
					re[i] /= n;
					im[i] /= n;
				}
			}
		}
	}
}
