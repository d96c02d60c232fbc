// Internal sealed class for hide testing
sealed class ImplicitInternalSealedClass {
}
