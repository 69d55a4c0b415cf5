/*
 * A reactive card in a game list. Its type and title raise change notices, and only the class and
 * its subclasses can set them.
 */
using System;
using ReactiveUI;

namespace ZalvoMex.Models.GameCard {
    public partial class CardItem : ReactiveObject, IEquatable<CardItem> {
        private CardItemType _cardItemType;
        private string _imageUri;
        private string _title;

        public CardItemType CardItemType { get => _cardItemType; protected set => this.RaiseAndSetIfChanged(ref _cardItemType, value); }

        public string Title { get => _title; protected set => this.RaiseAndSetIfChanged(ref _title, value); }

        /// <summary>
        /// Two cards are equal when their type, image uri and title all match. A null other is
        /// never equal.
        /// </summary>
        public bool Equals(CardItem other) => other != null && _cardItemType == other._cardItemType && _imageUri == other._imageUri && _title == other._title;
    }

    public enum CardItemType {
        Game,
        Error,
        Store,
        EndOfService
    }
}
