#!/usr/bin/env bash
# Publishes the program once, then runs it as a user does in a fresh folder of images for each case.
set -u
export LC_ALL=C
cd "$(dirname "$0")/.."
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
dotnet publish src -o "$work/app" >/dev/null || exit 1
passed=0
failed=0

# check NAME LIST EXPECTED IMAGE...: runs the program beside the images with that list, then compares
# "images left | archive/ | sorted output | exit" with EXPECTED.
check() {
    name=$1
    dir="$work/$name"
    cp -r "$work/app" "$dir"
    printf "$2" > "$dir/c:\\webroot\\ActiveSku.txt"
    expected=$3
    shift 3
    for image in "$@"; do
        mkdir -p "$(dirname "$dir/$image")" && touch "$dir/$image"
    done
    out=$(cd "$dir" && ./ClearSkuImages 2>/dev/null)
    code=$?
    [ $code = 0 ] && code=ok || code=error
    got="$(cd "$dir" && echo $(ls *.jpg notes.txt 2>/dev/null)) | $(echo $(ls "$dir/archive" 2>/dev/null || echo none)) | $(echo $(sort <<< "$out")) | $code"
    if [ "$got" = "$expected" ]; then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        echo "FAIL $name: got '$got', expected '$expected'"
    fi
}

check job 'AB1\nCD2\n' 'AB1-front.jpg ab12.jpg cd2.jpg notes.txt | ZZ9.jpg old.jpg | Successfully. archived ZZ9.jpg archived old.jpg | ok' \
    AB1-front.jpg ab12.jpg cd2.jpg ZZ9.jpg old.jpg notes.txt
check empty-list '' 'ZZ9.jpg |  | Successfully. | ok' ZZ9.jpg
check after-blank-line 'AB1\n\nCD2\n' 'AB1.jpg | CD2.jpg | Successfully. archived CD2.jpg | ok' AB1.jpg CD2.jpg
check already-archived 'AB1\n' 'ZZ9.jpg | ZZ9.jpg old.jpg | Successfully. archived old.jpg | ok' archive/ZZ9.jpg ZZ9.jpg old.jpg
echo "$passed passed, $failed failed"
[ $failed = 0 ]
