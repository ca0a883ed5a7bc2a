using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using jalneLio.Common;

namespace jalneLio.Service.Contracts.Data.BizSettings.CompanyExport
{
	/// <summary>
	/// Настройка источника данных пакетов для braratro.Card для компании
	/// </summary>
	[DataContract]
	public class SpecificBatchSizesSetting
	{
		/// <summary>
		/// Идентификатор компании
		/// </summary>
		[DataMember]
		public short CompanyId { get; set; }

		/// <summary>
		/// Минимальное значение элементов в пакете
		/// </summary>
		[DataMember]
		public int BatchSize { get; set; }

		/// <summary>
		/// Количество пакетов на упреждение
		/// </summary>
		[DataMember]
		public int PrefetchPacketsCount { get; set; }

		/// <summary>
		/// Окна для анализа продолжительной работы читателя. Временные значения в формате `HH:mm-HH:mm`. Начало и конец разделяется знаком -. Списочные значения разделяются точкой с запятой.
		/// </summary>
		/// <remarks>
		/// если хотя бы один пакет выбирается за окно или больше (по умолчанию 30 минут), то в рантайм лог пишется предупреждение. Если попадают в окно "запрешенного времени", то читатель перезапускается.
		/// </remarks>
		[DataMember]
		public string LongLockWindow { get; set; }

		/// <summary>
		/// Разобрать одно временное окно
		/// </summary>
		private static bool TryParseWindow(string value, out TimeSpan start, out TimeSpan end)
		{
			// Both outputs are zeroed first so every early false return leaves them defined;
			// callers must ignore them when false is returned.
			start = TimeSpan.Zero;
			end = TimeSpan.Zero;
			if (string.IsNullOrWhiteSpace(value))
			{
				return false;
			}

			var separatorIndex = value.IndexOf('-');
			// The dash must have text on both sides: "-10:00" and "09:00-" are rejected. Only the
			// first dash splits, so "09:00-10:00-11:00" fails on the right half.
			if (separatorIndex <= 0 || separatorIndex == value.Length - 1)
			{
				return false;
			}

			// Each half is trimmed, so "09:00 - 18:00" parses to 09:00 and 18:00.
			// TimeSpan.TryParse also accepts forms like "1.02:00" (a day and two hours), so values
			// are not limited to one day.
			if (!TimeSpan.TryParse(value.Substring(0, separatorIndex).Trim(), out start))
			{
				return false;
			}

			if (!TimeSpan.TryParse(value.Substring(separatorIndex + 1).Trim(), out end))
			{
				return false;
			}

			// A window whose start equals its end has no length and is dropped. A start later than
			// the end, such as "22:00-02:00", is still accepted and kept in that order.
			if (start == end)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Получить список временных окон
		/// </summary>
		public static IReadOnlyList<(TimeSpan TimeFrom, TimeSpan TimeTo)> ParseWindows (string value)
		{
			// Null, empty or whitespace input gives a shared empty array, not null, so callers can
			// enumerate the result without a check.
			if (string.IsNullOrWhiteSpace(value))
			{
				return Array.Empty<(TimeSpan TimeFrom, TimeSpan TimeTo)>();
			}

			// Both semicolon and comma split windows, and empty pieces are skipped, so
			// "09:00-10:00;;12:00-13:00," yields two windows.
			var segments = value.Split(StringExtensions.SeparatorsSemicolonAndComma, StringSplitOptions.RemoveEmptyEntries);
			var result = new List<(TimeSpan TimeFrom, TimeSpan TimeTo)>(segments.Length);
			foreach (var segment in segments)
			{
				// A malformed segment is silently skipped rather than failing the whole value, so
				// "09:00-10:00;bad" returns one window and a fully malformed value returns an
				// empty list.
				if (TryParseWindow(segment.Trim(), out var start, out var end))
				{
					result.Add((start, end));
				}
			}

			return result;
		}
	}
}
